/*
 * Loads per-language strings from a Resources text asset into a key-to-text dictionary that other
 * components read through the static Instance. The first Localize to wake builds the supported
 * language list and picks a language: the one saved in PlayerPrefs, else a supported system
 * language, else English. It then calls ChangeLanguage, which saves the choice and rebuilds the
 * dictionary from key,value lines. Instance stays null until that Awake has run.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Linq.Expressions;

public class Localize : MonoBehaviour {

	private List<string> availableLanguages = new List<string>();
	private const string LANGUAGE_KEY = "LOCALIZE_KEY";
	public static Localize Instance;
	private bool isSaved  = false;
	private List <string[]> keyValuePair = new List<string[]>();
	Dictionary<string, string> currentLanguageKeyPair = new Dictionary<string, string>();

	/// <summary>
	/// Static and shared across instances; it names both the Resources asset and the CSV file.
	/// </summary>
	public static string currentLanguage = Languages.English.ToString ();

	public enum Languages{
		English,
		Chinese,
		Portuguese,
		Indonesian,
		Korean,
		Italian,
		Dutch,
		German,
		Urdu,
		Japanese,
		Spanish,
		Swedish,
		Russian,
		Hebrew,
		Turkish,
		Vietnamese,
		Arabic,
		Romanian,
		Polish,
		Greek,
		French
	};


	void Awake(){
		Init ();
	}

	void Init(){
		// Later instances skip everything and leave Instance as it is.
		if (Instance == null) {
			InitAvailableLanguages ();

			Instance = this;
			if (!isSaved){
				isSaved = true;
				// An unset key reads as an empty string, which selects the fallback.
				currentLanguage = PlayerPrefs.GetString(LANGUAGE_KEY) == string.Empty?GetAvailableLanguage():PlayerPrefs.GetString(LANGUAGE_KEY);
				ChangeLanguage(currentLanguage);
			}
		}
	}

	private string GetAvailableLanguage(){
		// For example SystemLanguage.German gives "German", which is listed; an unlisted name
		// gives English.
		return availableLanguages.Contains(Application.systemLanguage.ToString())? Application.systemLanguage.ToString() : Languages.English.ToString();
	}

	private void InitAvailableLanguages(){
		availableLanguages.Add (Languages.English.ToString());
		availableLanguages.Add (Languages.Chinese.ToString());
		availableLanguages.Add (Languages.Portuguese.ToString());
		availableLanguages.Add (Languages.Indonesian.ToString());
		availableLanguages.Add (Languages.Korean.ToString());
		availableLanguages.Add (Languages.Italian.ToString());
		availableLanguages.Add (Languages.Dutch.ToString());
		availableLanguages.Add (Languages.German.ToString());
		availableLanguages.Add (Languages.Urdu.ToString());
		availableLanguages.Add (Languages.Japanese.ToString());
		availableLanguages.Add (Languages.Spanish.ToString());
		availableLanguages.Add (Languages.Swedish.ToString());
		availableLanguages.Add (Languages.Russian.ToString());
		availableLanguages.Add (Languages.Hebrew.ToString());
		availableLanguages.Add (Languages.Turkish.ToString());
		availableLanguages.Add (Languages.Vietnamese.ToString());
		availableLanguages.Add (Languages.Arabic.ToString());
		availableLanguages.Add (Languages.Romanian.ToString());
		availableLanguages.Add (Languages.Polish.ToString());
		availableLanguages.Add (Languages.Greek.ToString());
		availableLanguages.Add (Languages.French.ToString());
	}

	void SaveDefaultLanguage(){
		// GetValue(null) reads static fields, so each public static field of Messages becomes one
		// name,value row; rows from earlier calls stay in keyValuePair.
		foreach (System.Reflection.FieldInfo fInfo in typeof(Messages).GetFields()) {
			keyValuePair.Add(new string[2]{ fInfo.Name, fInfo.GetValue(null).ToString() }); 
		}
		
		string[][] output = new string[keyValuePair.Count][];
		for (int i = 0; i < output.Length; i++) {
			output [i] = keyValuePair [i];		
		}
		
		int length = output.GetLength(0);
		string delimiter = ",";
		
		StringBuilder sb = new StringBuilder();
		
		for (int index = 0; index < length; index++)
			sb.AppendLine(string.Join(delimiter, output[index]));
		
		
		string filePath = GetPath();
		
		// After writing persistentDataPath/<language>.csv, ChangeLanguage reloads from the
		// Resources asset, not from this file.
		StreamWriter outStream = File.CreateText(filePath);
		outStream.WriteLine(sb);
		outStream.Close();
		ChangeLanguage (currentLanguage);
	}
	
	public void ChangeLanguage (string languageKey){
		currentLanguageKeyPair.Clear ();
		currentLanguage = languageKey;
		PlayerPrefs.SetString (LANGUAGE_KEY, currentLanguage);
		// Lines are split on the platform newline sequence, and empty lines are dropped.
		string[] allText = GetAllText().Split(new string[]{System.Environment.NewLine}, System.StringSplitOptions.RemoveEmptyEntries);
		
		for (int i = 0; i < allText.Length; i++) {
			// Splitting at the first comma only lets values hold commas: "Title,Hello, world"
			// gives key "Title" and value "Hello, world".
			string[] keyValue = allText [i].Split(new char[]{','}, 2);
			try{
				// A line with no comma has no value part and is skipped; a repeated key keeps its
				// last value.
				currentLanguageKeyPair[keyValue[0]] = keyValue[1];
			}catch(System.IndexOutOfRangeException e){
				System.Console.Write(e);	
			}
		}
	}

	public string  GetTextWithVariableKey(string key){
		Debug.Log(key);
		// An unknown key throws KeyNotFoundException here, whereas GetTextValue returns an empty
		// string.
		return currentLanguageKeyPair [key];
	}
	
	
	public string GetTextValue(string key){
		return currentLanguageKeyPair.ContainsKey (key)?currentLanguageKeyPair [key]: string.Empty;
	}

	public static string GetVariablesName(string variable){
		return GetMemberName(()=>variable);
	}

	public static string GetMemberName<T>(Expression<System.Func<T>> memberExpression)
	{
		// The body must be a member access, e.g. ()=>someField gives "someField"; other bodies
		// fail the cast.
		MemberExpression expressionBody = (MemberExpression)memberExpression.Body;
		return expressionBody.Member.Name;
	}

	string GetAllText(){
		// Resources.Load returns null for a missing asset, so .text would then throw.
		return ((TextAsset)Resources.Load("Languages/"+currentLanguage)).text;
	}


	string GetPath(){
		return Path.Combine(Application.persistentDataPath, currentLanguage + ".csv");
	}
	
}
