/*
 * Reads a text file, splits each line into tokens on commas, colons and braces, and appends the
 * tokens in order to one flat list, which InterpretSong returns as an array. LoadFile reads a
 * TextAsset from Resources and LoadFile2 reads a file path. Both catch exceptions and return
 * false. Tokens from successive loads pile up until ClearSong is called.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This is not a MonoBehaviour, so Start and Update are ordinary private methods that nothing here
/// calls.
/// </summary>
public class SongInterpreter
{
    public List<string> song = new List<string>();
    
    void Start()
    {
        
    }

    public bool LoadFile(string fname)
    {
        try
        {
            // A missing resource yields null, and reading its text then throws into the catch.
            TextAsset readFile = (TextAsset)Resources.Load(fname, typeof(TextAsset));
            string[] lines = readFile.text.Split('\n');
            for (int j = 0; j < lines.Length; j++)
            {
                // Adjacent separators yield empty strings. For example, {a:1,b} gives "", a, 1, b
                // and "". A trailing carriage return stays on the last token.
                string[] values = lines[j].Split(new char[] { (',') ,(':'), ('{'), ('}') });
                BuildSong(values);
            }
       
            return true;
        }
        catch (System.Exception e)
        {
            System.Console.WriteLine("{0}\n", e.Message);
            return false;
        }
    }

    public bool LoadFile2(string fname)
    {
        try
        {
            StreamReader reader = new StreamReader(fname, System.Text.Encoding.Default);
            string line;

            using (reader)
            {
                do
                {
                    line = reader.ReadLine();
                 
                    if (line != null)
                    {
                        string[] values = line.Split(new char[] { (',') ,(':'), ('{'), ('}') });
                        BuildSong(values);
                    }
                } while (line != null);

                reader.Close();
            }
            return true;
        }
        catch (System.Exception e)
        {
            System.Console.WriteLine("{0}\n", e.Message);
            return false;
        }
    }

    void BuildSong(string[] values)
    {
        for (int i = 0; i < values.Length; i++)
        {
            song.Add(values[i]);
        }
    }

    public void ClearSong()
    {
        song.Clear();
    }

    public string[] InterpretSong()
    {
        return song.ToArray();
    }

    void Update()
    {
        
    }
}
