/*
 * Keeps the character creation screen's references and maps the part list's selection onto the
 * preview snail's head, shell or adornment, according to the part mode.
 */
using UnityEngine;
using AssemblyCSharp;
using AssemblyCSharp.DBObj;

public class CreateCharacterScript : MonoBehaviour
{
    public buttonHandler confirmButton;
    public SetSnailPartsScript snailPreview;
    public RadioButtonGroupContainer partList;

    public BuildPartSelectorBar partSelectorBuilder;

    private SelectedPartMode partMode = SelectedPartMode.HEAD;
    
    public int redirectOnSave = -1;

    private void Start()
    {
        partList.Initialize(0);
       
    }

    private void OnSelectModeChange(RadioButtonGroupBehaviour rbg) { 
    }

    private void bodyPartSelected(RadioButtonGroupBehaviour rbg)
    {
        switch (partMode)
        {
            case SelectedPartMode.HEAD:
                // Head and shell codes are the selected index plus one, while adornment uses the
                // index itself, so index 0 gives head 1 but adornment 0.
                snailPreview.head = rbg.SelectedIndex + 1;
                break;
            case SelectedPartMode.SHELL:
                snailPreview.shell = rbg.SelectedIndex + 1;
                break;
            case SelectedPartMode.ADORNMENT:
                snailPreview.adornment = rbg.SelectedIndex;
                break;
            default:
                break;
        }
    }
    


}
