/*
 * Pairs UILabels with language keys so their text can be refilled from Language.Get. AddLabel can
 * translate an entry at once and then stores it. UpdateTranslations re-translates every stored
 * entry, and CleanTranslations keeps only entries whose Active flag is true. StaticData offers a
 * static list of the same entry type.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class LabelHolder : MonoBehaviour
{
	[SerializeField] 
	private List<LabelTranslationDetails> labels = new List<LabelTranslationDetails>();

	public void AddLabel(LabelTranslationDetails labelToBeAdded, bool autoTranslate = true)
	{
		if (autoTranslate) 
		{
			labelToBeAdded.LabelReference.text = Language.Get(labelToBeAdded.Key);
		}

        labels.Add(labelToBeAdded);
	}

	public void EmptyList()
	{
		labels = new List<LabelTranslationDetails>();
	}

	public void UpdateTranslations()
	{
		for (int i = 0; i < labels.Count; i++) 
		{
			TranslateLabel (labels [i]);
		}
	}

	public void CleanTranslations()
	{
		// Builds a new list instead of removing in place, so a list fetched earlier through Labels
		// keeps the dropped entries.
		labels = labels.Where(t => t.Active == true).ToList();
	}
	
	public void TranslateLabel(LabelTranslationDetails label)
    {
        label.LabelReference.text = Language.Get(label.Key);
    }

	public List<LabelTranslationDetails> Labels
	{
		get { return labels; }
		set { labels = value; }
	}
}

[System.Serializable]
public class LabelTranslationDetails
{
	public UILabel LabelReference;
	public string Key;
	public bool Active = true;

	public LabelTranslationDetails(string key, UILabel labelReference)
	{
		this.LabelReference = labelReference;
		this.Key = key;
	}
}

[System.Serializable]
public class StaticData
{
	public static List<LabelTranslationDetails> savedLabels;
}
