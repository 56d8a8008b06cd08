using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Defines the stage included in the game. All data about the stage should be stored here.
/// Stage Data would release as ScriptableObject
/// </summary>
[CreateAssetMenu(menuName = "Custom/Stage")]
public class StageData : ScriptableObject
{
    /// <summary>
    /// The Key used to encode the file.
    /// </summary>
    private readonly int key = 5;
    
    /// <summary>
    /// The diff.
    /// </summary>
    public StageDiff[] diffs;
    /// <summary>
    /// The star required to unlock the stage.
    /// </summary>
    public int starRequired;
    /// <summary>
    /// The level required to unlock the stage.
    /// </summary>
    public int unlockLevel;

    /// <summary>
    /// Encode the specified string using a fixed Key.
    /// </summary>
    /// <param name="text">Input.</param>
    private string Encode(string text)
    {
        StringBuilder str = new StringBuilder(text);
        StringBuilder encoded = new StringBuilder(text.Length);
        
        for(int i = 0; i < text.Length; i++)
        {
            char c = str[i];
            // XOR with the same key is its own inverse, so this one method both scrambles on save
            // and unscrambles on load.
            c = (char)(c ^ key);
            encoded.Append(c);
        }
        
        return encoded.ToString();
    }

    /// <summary>
    /// Loads the stage data from its file, if the file exists.
    /// </summary>
    private void OnEnable()
    {
        // A name with neither "Campaign" nor "Endless" leaves the folder empty, so the path starts
        // with "/".
        string folder = string.Empty;
        if (name.Contains("Campaign"))
        {
            folder = GameConstants.SaveFilePath;
        }
        else if (name.Contains("Endless"))
        {
            folder = GameConstants.BackupFilePath;
        }

        // The stage number is the first run of digits in the asset name; a name with no digits
        // has no stage file to load.
        Match match = Regex.Match(name, "\\d+");
        if (!match.Success) return;
        int id = int.Parse(match.Value);
        // For example, "Campaign12" with a save folder of "Saves" gives "Saves/12.axc".
        string path = folder + "/" + id + ".axc";

        if (File.Exists(path))
        {
            using (FileStream stream = File.Open(path, FileMode.OpenOrCreate))
            {
                Clifton.Tools.Data.RawDeserializer reader = new Clifton.Tools.Data.RawDeserializer(stream);
                // The file holds the scrambled string, so it is passed through Encode again to get
                // the plain JSON back.
                string json = Encode((string)reader.Deserialize(typeof(string)));
                JsonSerializerBridge.PopulateFromJson(typeof(StageData), json, this);
            }
        }
    }

    /// <summary>
    /// Saves the specified data to the stage file and applies it to this stage.
    /// </summary>
    /// <param name="json">Stage data as JSON.</param>
    public void SaveCampaignFile(string json)
    {
        int id = int.Parse(Regex.Match(name, "\\d+").Value);

        string folder = string.Empty;
        if (name.Contains("Campaign"))
        {
            folder = GameConstants.SaveFilePath;
        }
        else if (name.Contains("Endless"))
        {
            folder = GameConstants.BackupFilePath;
        }

        string path = folder + "/" + id + ".axc";

        // Create truncates any existing file, so no old bytes remain after the new
        // data.
        using (FileStream stream = File.Open(path, FileMode.Create))
        {
            Clifton.Tools.Data.RawSerializer writer = new Clifton.Tools.Data.RawSerializer(stream);
            writer.Serialize(Encode(json));
        }

        // The JSON is applied to this stage only after it has been written, so the asset matches
        // the file.
        JsonSerializerBridge.PopulateFromJson(typeof(StageData), json, this);
    }
}
