using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;
using AssemblyCSharp.DBObj;

/// <summary>
/// Builds the row of part icons of the Upgrade Pit for one tab (body, shell, adornment or extension): one radio button
/// per part of the catalogue, named after the part's code, in the <see cref="RadioButtonGroupContainer"/> beside it.
/// </summary>
[RequireComponent(typeof(RadioButtonGroupContainer))]
public class BuildPartSelectorBar : MonoBehaviour
{
	public RadioButtonGroupButton protoButton;
	public Vector3 buttonSpacing = new Vector3(1.2f, 0f, 0f);
	public int maxPartsPerType = 32;

	private List<BaseRadioButtonGroup> buttons = new List<BaseRadioButtonGroup>();

	/// <summary>The icons' radio group; its selected button's name is the code of the selected part.</summary>
	public RadioButtonGroupContainer radioButtonGroup
	{
		get { return GetComponent<RadioButtonGroupContainer>(); }
	}

	/// <summary>Builds the icons of the parts of <paramref name="mode"/>, selecting part number <paramref name="selectedPart"/>.</summary>
	public void Initialize(SelectedPartMode mode, int selectedPart)
	{
		Build(mode, selectedPart);
	}

	/// <summary>Rebuilds the icons (after a part was bought or chosen), selecting part number <paramref name="selectedPart"/>.</summary>
	public void Refresh(SelectedPartMode mode, int selectedPart)
	{
		Build(mode, selectedPart);
	}

	private void Build(SelectedPartMode mode, int selectedPart)
	{
		radioButtonGroup.deleteMyRadioButtonsList();
		foreach (BaseRadioButtonGroup old in buttons)
		{
			if (old != null)
				DestroyImmediate(old.gameObject);
		}
		buttons.Clear();

		int selectedIndex = 0;
		for (int part = 0; part < maxPartsPerType; part++)
		{
			int code = AssemblyCSharp.Reference.BodypartLoader.CodeFromBodyPart(mode, part);
			if (code < 0)
				continue;
			RadioButtonGroupButton button = (RadioButtonGroupButton)Instantiate(protoButton);
			button.name = code.ToString();
			button.gameObject.name = code.ToString();
			button.transform.parent = transform;
			button.transform.localPosition = buttonSpacing * buttons.Count;
			button.gameObject.SetActiveRecursively(true);
			if (part == selectedPart)
				selectedIndex = buttons.Count;
			buttons.Add(button);
		}
		radioButtonGroup.subscribeNew(buttons);
		if (buttons.Count > 0)
			radioButtonGroup.Initialize(selectedIndex);
	}
}
