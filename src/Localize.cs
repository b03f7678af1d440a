using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The game's texts in each language, read from Resources/Localization. The keys are the member
/// names of Messages and the names of the objects that carry UILocalization.
/// </summary>
public class Localize {

	const string KEY_LANGUAGE = "language";
	const string DEFAULT_LANGUAGE = "English";

	public static string currentLanguage = PlayerPrefs.GetString(KEY_LANGUAGE, DEFAULT_LANGUAGE);

	static Localize instance;

	Dictionary<string, Dictionary<string, string>> texts;

	public static Localize Instance {
		get {
			if (instance == null) {
				instance = new Localize();
			}
			return instance;
		}
	}

	Localize () {
		texts = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(Resources.Load<TextAsset>("Localization").text);
	}

	/// <summary>
	/// A key the current language lacks reads as the key itself.
	/// </summary>
	public string GetTextValue (string key) {
		string text;
		if (texts.ContainsKey(currentLanguage) && texts[currentLanguage].TryGetValue(key, out text)) {
			return text;
		}
		return key;
	}

	public void ChangeLanguage (string language) {
		currentLanguage = language;
		PlayerPrefs.SetString(KEY_LANGUAGE, language);
	}

	/// <summary>
	/// The name of the member the expression reads, e.g. "best" for () => Messages.best.
	/// </summary>
	public static string GetMemberName<T> (Expression<Func<T>> memberExpression) {
		return ((MemberExpression)memberExpression.Body).Member.Name;
	}
}
