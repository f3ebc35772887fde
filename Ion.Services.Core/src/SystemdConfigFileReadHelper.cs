/*
 * Reads INI-style files made of [section] headers and name=value lines. The static GetParameter
 * scans a file and stops at the first matching name after the first matching section header. An
 * instance parses the whole file at construction into section and name maps, and ReparseFile
 * refreshes them under a lock on this. Repeated names in one section are joined with a semicolon,
 * and lookups return null for a missing section or name.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace Ion.Services.Core
{
  public class SystemdConfigFileReadHelper
  {
    public static readonly Char[] SEPARATOR = { ';' };

    private string m_Filename;

    /// <summary>
    /// After the section is found, the scan continues into later sections too, because no header
    /// ends the search. The header is compared after Trim, but names use StartsWith, so leading
    /// spaces stop a match. The value is everything after the first '='.
    /// </summary>
    public static string GetParameter(string file, string section, string parameter)
    {
      string result = null;

      string sectionSearch = "[" + section + "]";
      string parameterSearch = parameter + "=";

      // Unlike ParseFile, this method does not catch errors from opening or reading the file, so
      // they reach the caller.
      using (TextReader reader = File.OpenText(file))
      {
        bool sectionFound = false;

        bool parameterFound = false;

        string currentLine = null;

        while (!parameterFound && (currentLine = reader.ReadLine()) != null)
        {
          if (!sectionFound)
          {
            if (currentLine.Trim() == sectionSearch)
              sectionFound = true;
          }
          else
          {
            if (currentLine.StartsWith(parameterSearch))
            {
              result = currentLine.Substring(parameterSearch.Length);
              parameterFound = true;
            }
          }
        }
      }
      return result;
    }


    Dictionary<string, Dictionary<string, string>> m_ParameterSections = new Dictionary<string, Dictionary<string, string>>();

    /// <summary>
    /// If the file does not exist, the maps stay empty and every lookup returns null until
    /// ReparseFile runs.
    /// </summary>
    public SystemdConfigFileReadHelper(string file)
    {
      m_Filename = file;

      if (Ion.Framework.Helpers.TransactedFile.Exists(file))
      {
        ParseFile(file);
      }
    }

    public void ReparseFile()
    {
      lock (this)
      {
        ParseFile(m_Filename);
      }
    }

    //Section is the one like [this], parameter is the thing that begins with line start and has value after =
    public string GetParameter(string section, string parameter)
    {
      string result = null;
      lock (this)
      {
        Dictionary<string, string> paramToValMap;
        string value;

        if (m_ParameterSections.TryGetValue(section, out paramToValMap) && paramToValMap.TryGetValue(parameter, out value))
        {
          result = value;
        }
      }
      return result;
    }

    /// <summary>
    /// The maps are cleared before reading, so a failed read leaves them empty or partly filled.
    /// Errors are only written to the console.
    /// </summary>
    private void ParseFile(string file)
    {
      try
      {
        m_ParameterSections.Clear();
        using (TextReader reader = File.OpenText(file))
        {
          Dictionary<string, string> paramToValMap = null;
          string currentLine;
          while ((currentLine = reader.ReadLine()) != null)
          {
            // A header must start with '[' and end with ']' with no surrounding spaces. A repeated
            // section name replaces the earlier map.
            if (currentLine.StartsWith("[") && currentLine.EndsWith("]"))
            {
              var section = currentLine.Substring(1, currentLine.Length - 2);
              paramToValMap = new Dictionary<string, string>();
              m_ParameterSections[section] = paramToValMap;
            }
            else
            {
              int equal = currentLine.IndexOf('=');

              // Lines before the first header, and lines without '=', are skipped.
              if (equal != -1 && paramToValMap != null)
              {
                // The name is not trimmed, so "A=1" and "A =1" give different keys.
                string parameter = currentLine.Substring(0, equal);


                if (paramToValMap.TryGetValue(parameter, out string oldVal))
                {
                  // For example, ExecStart=a followed by ExecStart=b in one section gives "a;b".
                  paramToValMap[parameter] = oldVal + ";" + currentLine.Substring(equal + 1);
                }
                else
                {
                  paramToValMap[parameter] = currentLine.Substring(equal + 1);
                }
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        Console.WriteLine("SystemdConfigFileReadHelper" + " ex " + ex.ToString());
      }
    }
  }
}
