/*
 * Turns the message text into dot-dash form and blinks the attached AudioSource to spell it,
 * looping without end. Start uppercases and translates the message once. The coroutine then walks
 * the translated string, flipping the source's enabled flag away from its resting state for each
 * dot or dash.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Morse : MonoBehaviour
{
	public string message;
	/// <summary>
	/// When true the source rests disabled and each symbol enables it; when false it rests enabled
	/// and each symbol disables it.
	/// </summary>
	public bool offByDefault;
	float dotDelay = 0.1f;
	/// <summary>
	/// All delays are in seconds; a dash lasts twice as long as a dot.
	/// </summary>
	float dashDelay = 0.2f;
	float wordDelay = 0.1f;
	/// <summary>
	/// This gap comes before every symbol, spaces included.
	/// </summary>
	float letterDelay = 0.02f;
	AudioSource morseObject;

	void Start()
	{
		morseObject = GetComponent<AudioSource>();
		morseObject.volume = 0;
		morseObject.enabled = !offByDefault;
		StartCoroutine(PlayMorseMessage(TranslateMessage(message.ToUpper())));
	}

	/// <summary>
	/// Maps each character to its code and joins the codes with nothing between letters, so "SOS"
	/// becomes "...---...". Characters outside A-Z, 0-9 and space add nothing, and an empty input
	/// gives an empty string.
	/// </summary>
	string TranslateMessage(string message)
	{
		string morse = string.Empty;
		for (int i = 0; i < message.Length; i++) {
			switch (message.Substring(i, 1)) {
			case "A":
				morse += ".-";
				break;
			case "B":
				morse += "-...";
				break;
			case "C":
				morse += "-.-.";
				break;
			case "D":
				morse += "-..";
				break;
			case "E":
				morse += ".";
				break;
			case "F":
				morse += "..-.";
				break;
			case "G":
				morse += "--.";
				break;
			case "H":
				morse += "....";
				break;
			case "I":
				morse += "..";
				break;
			case "J":
				morse += ".---";
				break;
			case "K":
				morse += "-.-";
				break;
			case "L":
				morse += ".-..";
				break;
			case "M":
				morse += "--";
				break;
			case "N":
				morse += "-.";
				break;
			case "O":
				morse += "---";
				break;
			case "P":
				morse += ".--.";
				break;
			case "Q":
				morse += "--.-";
				break;
			case "R":
				morse += ".-.";
				break;
			case "S":
				morse += "...";
				break;
			case "T":
				morse += "-";
				break;
			case "U":
				morse += "..-";
				break;
			case "V":
				morse += "...-";
				break;
			case "W":
				morse += ".--";
				break;
			case "X":
				morse += "-..-";
				break;
			case "Y":
				morse += "-.--";
				break;
			case "Z":
				morse += "--..";
				break;
			case "0":
				morse += "-----";
				break;
			case "1":
				morse += ".----";
				break;
			case "2":
				morse += "..---";
				break;
			case "3":
				morse += "...--";
				break;
			case "4":
				morse += "....-";
				break;
			case "5":
				morse += ".....";
				break;
			case "6":
				morse += "-....";
				break;
			case "7":
				morse += "--...";
				break;
			case "8":
				morse += "---..";
				break;
			case "9":
				morse += "----.";
				break;
			case " ":
				morse += " ";
				break;
			}
		}
		return morse;
	}

	/// <summary>
	/// For ".-" the source flips for 0.1 s after a 0.02 s gap, then for 0.2 s after another 0.02 s
	/// gap, which is 0.34 s before the restart.
	/// </summary>
	IEnumerator PlayMorseMessage(string message)
	{
		for (int i = 0; i < message.Length; i++) {
			yield return new WaitForSeconds(letterDelay);
			string curCharacter = message.Substring(i, 1);
			switch (curCharacter) {
			case ".":
				morseObject.enabled = offByDefault;
				yield return new WaitForSeconds(dotDelay);
				morseObject.enabled = !offByDefault;
				break;
			case "-":
				morseObject.enabled = offByDefault;
				yield return new WaitForSeconds(dashDelay);
				morseObject.enabled = !offByDefault;
				break;
			// A space leaves the source in its resting state for the word gap.
			case " ":
				morseObject.enabled = !offByDefault;
				yield return new WaitForSeconds(wordDelay);
				break;
			}
		}
		// A fresh coroutine repeats the message endlessly, and this one then ends. An empty message
		// is not repeated, as it never waits.
		if (message.Length > 0)
			StartCoroutine(PlayMorseMessage(message));
	}
}
