/*
 * Reads and writes JSON data files. Runtime files are named persistentDataPath + "/config_files/"
 * + name + ".txt", and bundled files are read with Resources.Load under "data/". Loads return null
 * on any failure. Saves return 1 on success, and 0 for null data or a failed write.
 */
using MiniJSON;
using System;
using System.IO;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class DataStoring
{
    private string resourcesPath = "/Resources/data";
	private string localDataPath = "/config_files/";
	private string dataExtension = ".txt";

    #region Public Methods
    public DataStoring () 
	{

	}

    public bool MainDirectoryExists() {
        DirectoryInfo folder = new DirectoryInfo(Application.persistentDataPath + this.localDataPath);
        return folder.Exists;
    }

    public void CreateBaseDirectory() {
        DirectoryInfo folder = new DirectoryInfo(Application.persistentDataPath + this.localDataPath);
        if(folder.Exists == false)
        {
            folder.Create();
        }
    }

    public void DeleteBaseDirectory() {
        DirectoryInfo folder = new DirectoryInfo(Application.persistentDataPath + this.localDataPath);
        if(folder.Exists == true)
        {
            folder.Delete(true);
        }
    }

    /// <summary>
    /// Seeds a new file holding only {"version": 0}, the key the storage models read their version
    /// from.
    /// </summary>
    public void CreateBaseFile(string fileName) {
        object data = new Dictionary<string, object>()
        {
            {"version", 0}
        };

        SaveData(data, fileName);
    }

    public IDictionary LoadFromResources(string file) 
	{
        string filePath = "data/" + file;
        
        // A missing asset makes asset null, and malformed JSON fails the parse; both paths end in
        // the null return.
        try {
            TextAsset asset = Resources.Load(filePath) as TextAsset;
            return parseJson(asset.text);
        }
        catch (NullReferenceException) {}
        catch (Exception) {}

        return null;
	}

	public IDictionary LoadData(string file, string resourcesPath = null)
    {
		// A missing file or directory, an unreadable file or non-object JSON all return null, so
		// callers can't tell these cases apart.
		try {
			string filePath = Application.persistentDataPath + this.localDataPath + file + this.dataExtension;
			string loadedData = File.ReadAllText(filePath);
			return parseJson(loadedData);
		}
        catch (Exception) {}

        return null;
	}

	public int SaveData(object data, string file) 
	{
		if(data == null) {
			return 0;
		}

		CreateBaseDirectory();
		string filePath = Application.persistentDataPath + this.localDataPath + file + this.dataExtension;
		return writeDataToFile(stringify(data), filePath);
	}

    public int SaveDataToResources(object data, string fileName) 
	{
		if(data == null) {
			return 0;
		}

		string filePath = Application.dataPath + this.resourcesPath + "/" + fileName + this.dataExtension;
		return writeDataToFile(stringify(data), filePath);
	}
	#endregion

	#region Private methods
	private int writeDataToFile(string data, string filePath){   
		try {
			// File.CreateText replaces any existing file, so every save rewrites the whole file.
			StreamWriter writer = File.CreateText(filePath);
			writer.WriteLine(data);
			writer.Close();
			return 1;
		} catch(Exception) {
			return 0;
		}  
	}

	private string stringify(object data) 
	{   
		return Json.Serialize(data);
	}   

	private IDictionary parseJson(string data) {
		return (IDictionary)Json.Deserialize(data);
	}
	#endregion
}
