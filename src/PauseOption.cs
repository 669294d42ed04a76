/*
 * Represents one pause menu row. Its label is either fixed text or comes from a per-language
 * TranslationCollection, and it is redrawn on every changeLanguage event. A cycling selection
 * value shows in selectionText, and a UnityEvent runs on EnterSelection. PauseScreen drives the
 * row: it calls SetLabelText to mark the highlighted row with "> " and CycleSelection on
 * horizontal input. AddOption can add child labels and listeners at runtime.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

public class PauseOption : MonoBehaviour {

    public bool showInWeb;

	public string label;
	public TranslationCollection labels;
    public TextMeshProUGUI labelText;

	public TextMeshProUGUI selectionText;
	public int currentSelection;

	public List<string> selectionStrings;

	public UnityEvent methods;

	public int[] subMenuInts;
	public List<TextMeshProUGUI> texts;
	public int currentOption;
	public bool showingTips, showingLevelSelect, defaultOpt;
	public string defaultOptString;
	public TextMeshProUGUI defaultOptText;
	public Transform optionContent;
	public int index;

	// Use this for initialization
    public void Start() {
		if (label.Length > 0) {
			labelText.text = label;
		}
		else {
			// Works on a copy of the assigned collection rather than on the shared asset.
			labels = Instantiate(labels);
			SetLabelText(false);
		}

		SetSelections(selectionStrings);
	}

    public void Update() {

	}

	public void CycleSelection(int step) {
		currentSelection += step;
		// Wraps at both ends; with three strings, index 2 stepped by +1 becomes 0. With an empty
		// list the index is changed but no text is shown.
		if (currentSelection < 0) {
			currentSelection = selectionStrings.Count - 1;
		}
		else if (currentSelection >= selectionStrings.Count) {
			currentSelection = 0;
		}

        if (selectionStrings.Count > 0) {
            selectionText.text = selectionStrings[currentSelection];
        }
	}

	public void SetSelections(List<string> selections) {
		selectionStrings = selections;

		// currentSelection is kept, so it must still be in range for the new list.
		if (selectionStrings.Count != 0) {
			selectionText.text = selectionStrings[currentSelection];
		}
	}

	public void EnterSelection() {
        // Clears PauseScreen's held-axis flags, so the next tilt of either axis counts as a fresh
        // press even if it is still held.
        PauseScreen.pauseScreen.vInputDown = false;
        PauseScreen.pauseScreen.hInputDown = false;
        methods.Invoke();
    }

    public void SetLabelText(bool selected) {
        // Languages below translations.Count use translations; higher ones index
        // translationsDefault minus that count. For example, with 5 translations, language 6 reads
        // translationsDefault[1].
        labelText.text = (int)TextSystem.instance.currentLanguage < labels.translations.Count ? labels.translations[(int)TextSystem.instance.currentLanguage].text : labels.translationsDefault[(int)TextSystem.instance.currentLanguage - labels.translations.Count];
        labelText.text = selected ? "> " + labelText.text : labelText.text;
    }

    /// <summary>
    /// Adds a new label under optionContent, keeps it in texts and adds action to methods.
    /// </summary>
    public void AddOption(string text, UnityAction action) {
        GameObject option = new GameObject(text);
        option.transform.SetParent(optionContent, false);
        TextMeshProUGUI optionText = option.AddComponent<TextMeshProUGUI>();
        optionText.text = text;
        texts.Add(optionText);
        // The listener joins the row's single event, so EnterSelection runs it together with every
        // listener added before it.
        methods.AddListener(action);
    }

    public void DefaultButton() {
        // Marked with "> " while defaultOpt is set, as SetLabelText marks a selection.
        defaultOptText.text = defaultOpt ? "> " + defaultOptString : defaultOptString;
    }

    public void SetAltMusic() {
        // AltMusicOption saved the choice under its object's name.
        bool on = PlayerPrefs.GetInt(FindObjectOfType<AltMusicOption>().gameObject.name) != 0;
        MainScript.disableAltMusic = !on;
        MusicRenderTrigger.mrt.testingOn = on;
    }

	public void Awake() {
        // Requires TextSystem.instance to be set in an earlier Awake.
        TextSystem.instance.changeLanguage += SetLabelText;
    }

	public void OnDestroy() {
        TextSystem.instance.changeLanguage -= SetLabelText;
    }

	public void OnEnable() {
        // Awake has already added this handler, so it is taken off first.
        TextSystem.instance.changeLanguage -= SetLabelText;
        TextSystem.instance.changeLanguage += SetLabelText;
	}

	public void OnDisable() {
        // Paired with the addition in OnEnable, so a disabled row gets no language events.
        TextSystem.instance.changeLanguage -= SetLabelText;
    }
}
