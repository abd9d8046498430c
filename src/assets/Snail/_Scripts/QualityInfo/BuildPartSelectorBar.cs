/*
 * Rebuilds a row of radio buttons, one per catalogue part of a given kind, under the required
 * RadioButtonGroupContainer. Initialize and Refresh both do a full rebuild. Old buttons are
 * removed from the group and destroyed, and numbers 0 to maxPartsPerType minus 1 are looked up in
 * BodypartLoader. Each part that exists gets a clone of the prototype, named by its code and
 * spaced by buttonSpacing.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp;
using AssemblyCSharp.DBObj;

[RequireComponent(typeof(RadioButtonGroupContainer))]
public class BuildPartSelectorBar : MonoBehaviour
{
	public RadioButtonGroupButton protoButton;
	public Vector3 buttonSpacing = new Vector3(1.2f, 0f, 0f);
	public int maxPartsPerType = 32;

	private List<BaseRadioButtonGroup> buttons = new List<BaseRadioButtonGroup>();

	public RadioButtonGroupContainer radioButtonGroup
	{
		get { return GetComponent<RadioButtonGroupContainer>(); }
	}

	public void Initialize(SelectedPartMode mode, int selectedPart)
	{
		Build(mode, selectedPart);
	}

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

		// If selectedPart has no button, the first button stays selected.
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
			// Position uses the count of buttons made so far, so skipped numbers leave no gap.
			// Example: shells 1 to 21 sit at 0 to 20 times buttonSpacing.
			button.transform.localPosition = buttonSpacing * buttons.Count;
			button.gameObject.SetActiveRecursively(true);
			if (part == selectedPart)
				selectedIndex = buttons.Count;
			buttons.Add(button);
		}
		radioButtonGroup.subscribeNew(buttons);
		// An empty bar skips group initialization.
		if (buttons.Count > 0)
			radioButtonGroup.Initialize(selectedIndex);
	}
}
