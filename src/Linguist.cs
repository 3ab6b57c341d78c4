using UnityEngine;
using System;
using System.Xml;
using System.Collections.Generic;

/// <summary>
/// Responsible for providing translated text for the display.
/// </summary>
public class Linguist : MonoBehaviour
{
    private static Linguist inst;
    public static Linguist Inst
    {
        get
        {
            // The scene is searched once and the result cached; with no instance this logs and
            // returns null.
            if (inst == null)
            {
                inst = (Linguist)FindObjectOfType(typeof(Linguist));
                if (inst == null)
                {
                    Debug.LogError("An instance of " + typeof(Linguist) +
                        " is needed in the scene, but there is none.");
                }
            }

            return inst;
        }
    }


    /// <summary>
    /// Until SetLanguage is called this holds the enum's zero value.
    /// </summary>
    public LanguageUID currentLanguage { get; private set; }
    private Dictionary<StringUID, Dictionary<LanguageUID, string>> dictionary;

    void Awake()
    {
        InitializeDictionary();
    }

    /// <summary>
    /// Initializes the dictionary. Reads in the values from a text asset formatted in XML.
    /// </summary>
    private void InitializeDictionary()
    {
        dictionary = new Dictionary<StringUID, Dictionary<LanguageUID, string>>();
        // Expects a text asset at Text/StringDictionary inside a Resources folder.
        TextAsset stringTable = Resources.Load<TextAsset>("Text/StringDictionary");

        XmlDocument xmlDocument = new XmlDocument();
        // With no resolver, the parser does not fetch external DTDs or entities named in the
        // table.
        xmlDocument.XmlResolver = null;
        xmlDocument.LoadXml(stringTable.text);

        // iterate over every variable in the string table...
        foreach (XmlNode variableNode in xmlDocument.SelectSingleNode("DICTIONARY").ChildNodes)
        {
            // Comments are skipped silently; any other non-element node fails the enum check below
            // and is logged.
            if (variableNode.GetType() == typeof(XmlComment))
            {
                continue;
            }

            // make sure that the variable name matches the StringUID enum
            if (!Enum.IsDefined(typeof(StringUID), variableNode.Name))
            {
                Debug.LogWarning(
                    string.Format("<{0}> StringUID {1} specified in the stringTable is an invalid StringUID enum value. Ignoring.",
                    typeof(Linguist), variableNode.Name)
                );
                continue;
            }

            StringUID varEnumValue = (StringUID)Enum.Parse(typeof(StringUID), variableNode.Name);
                
            // hopefully we don't have this error too often :)
            if (dictionary.ContainsKey(varEnumValue))
            {
                Debug.LogWarning(
                    string.Format("<{0}> StringUID {1} specified in the stringTable is already defined. Ignoring.",
                    typeof(Linguist), variableNode.Name)
                );
                continue;  
            }
            // The entry exists even if none of its language children turn out valid.
            dictionary.Add(varEnumValue, new Dictionary<LanguageUID, string>());
            
            // iterate over every language specified as a child node of the variable node...
            foreach (XmlNode langNode in variableNode)
            {
                if (langNode.GetType() == typeof(XmlComment))
                {
                    continue;
                }

                // make sure that the language name matches the LanguageUID enum
                if (!Enum.IsDefined(typeof(LanguageUID), langNode.Name))
                {
                    Debug.LogWarning(
                        string.Format("<{0}> LanguageUID {1} specified in the stringTable for variable {2} is an invalid LanguageUID enum value. Ignoring.",
                        typeof(Linguist), langNode.Name, Enum.GetName(typeof(StringUID), varEnumValue))
                    );
                    continue;
                }
                LanguageUID langEnumValue = (LanguageUID)Enum.Parse(typeof(LanguageUID), langNode.Name);
                    
                // for each variable, there should only be one node with each language tag
                if (dictionary[varEnumValue].ContainsKey(langEnumValue))
                {
                    Debug.LogWarning(
                        string.Format("<{0}> LanguageUID {1} specified in the stringTable for variable {2} is already defined. Ignoring.",
                        typeof(Linguist), langNode.Name, Enum.GetName(typeof(StringUID), varEnumValue))
                    );
                    continue;
                }
                dictionary[varEnumValue].Add(langEnumValue, langNode.InnerText);

            }

        }
    }


    /// <summary>
    /// Returns the string given the StringUID and the current language to display in.
    /// </summary>
    /// <param name="stringUID">String UID.</param>
    public string GetString(StringUID stringUID)
    {
        return GetString(stringUID, currentLanguage);
    }

    /// <summary>
    /// Returns the string given the StringUID and the specified language to display in.
    /// </summary>
    /// <param name="stringUID">String UID.</param>
    /// <param name="languageUID">Language UID.</param>
    public string GetString(StringUID stringUID, LanguageUID languageUID)
    {
        // Throws KeyNotFoundException if the table lacks either the string or that language for
        // it.
        return dictionary[stringUID][languageUID];
    }

    /// <summary>
    /// Sets the language.
    /// </summary>
    /// <param name="languageUID">Language UID.</param>
    public void SetLanguage(LanguageUID languageUID)
    {
        currentLanguage = languageUID;
    }
}
