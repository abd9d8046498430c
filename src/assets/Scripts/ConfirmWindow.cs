using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Class represents confirm window object that can be easily created by other objects. Dialogs created with this
/// class can be customized by many options.
/// 
/// Example: (!!won't work without error checking code!!)
/// ----
///        var test = new ConfirmWindow("A test message.");
///        test.OnButtonClick += delegate(ConfirmWindow sender, bool result) {
///            if (result == true) Debug.Log("Window reports that YES button is clicked.");
///            if (result == false) Debug.Log("Window reports that NO button is clicked.");
///        };
///        
///        test.Scale = 0.5f;
///        test.OffsetToGlobalPosition = new Vector3(0f, 5f, 2f);
///        
///        test.showConfirmDialog();
///        ----
/// </summary>
public class ConfirmWindow
{
    private static bool multipleInstances = true;
    private static List<ConfirmWindow> instancesList = new List<ConfirmWindow>();
    private static int dbg_id_cnt = 0;
    private const string PREFAB_URI = "Prefabs/confirmWindow";
    private int dbg_id;
    private string content_text;
    private GameObject window_object;
    private GameObject parent;
    private Vector3 offsetToGlobalPosition = new Vector3();
    private bool dialogResult;
    private defaultEventDelegate _onButtonClick = null;
    
    /// <summary>
    /// Delegate method that can be used as confirm windows OnClick event handler.
    /// </summary>
    public delegate void defaultEventDelegate(ConfirmWindow sender, bool result);
    
    /// <summary>
    /// Occurs when ok or cancel button of the dialog is clicked.
    /// </summary>
    public event defaultEventDelegate OnButtonClick
    {
        add
        {
            _onButtonClick += value;
        }
        remove
        {
            _onButtonClick -= value;
        }
    }
    
    /// <summary>
    /// Gets or sets the content text burried inside of prefab object.
    /// </summary>
    /// <returns>
    /// The content.
    /// </returns>
    public string Content
    {
        get
        {
            return content_text;
        }
        set
        {
            content_text = value;
        }
    }
    
    /// <summary>
    /// Gets or sets the dialog's parent object.
    /// 
    /// The main reason of this parameter is to keep dialog at same camera's sight when it's created
    /// while main or secondary camera is working.
    /// </summary>
    /// <returns>
    /// The parent object.
    /// </returns>
    public GameObject Parent
    {
        get
        {
            return parent;
        }
        set
        {
            parent = value;
        }
    }
    
    /// <summary>
    /// Gets or sets the offset to global position.
    /// 
    /// </summary>
    /// <returns>
    /// The offset to global position.
    /// </returns>
    public Vector3 OffsetToGlobalPosition
    {
        get
        {
            return offsetToGlobalPosition;
        }
        set
        {
            offsetToGlobalPosition = value;
        }
    }
    
    /// <summary>
    /// Gets or sets the scale of the dialog.
    /// 
    /// Note: No extreme values recommended
    /// such as: values below 1 or over 5 scale dialogs.
    /// </summary>
    public float Scale
    {
        get; set;
    }
    
    /// <summary>
    /// Initializes a new instance of the <see cref="ConfirmWindow"/> class with given content text.
    /// </summary>
    /// <param name="content">Content.</param>
    public ConfirmWindow(string content)
    {
        Content = content;
        Scale = 1f; // default unchanged scale.

        GameObjectRepository repo = GameObjectRepository.getInstance();
        repo.initObjects(PREFAB_URI, 3);
        dbg_id = dbg_id_cnt++;
    }
    
    /// <summary>
    /// Shows the confirm dialog. 
    /// 
    /// Note: If multipleInstances are disabled closes previous confirm window 
    /// before showing a new one!
    /// </summary>
    public void showConfirmDialog()
    {
        if (!multipleInstances && instancesList.Count > 0)
        {
            Debug.LogError("Multiple instances of ConfirmWindow is disabled. Please close the previous window " +
                "before showing a new one.");
            return;
        }
        instancesList.Add(this);
        
        TouchHandler.getInstance().enableTouchHandling = false;
        window_object = GameObjectRepository.getInstance().lendObject(PREFAB_URI);
        window_object.name = "confirm_window" + dbg_id;
        window_object.layer = LayerMask.NameToLayer("Menu");
        window_object.transform.localScale = new Vector3(Scale * window_object.transform.localScale.x,
                                                         Scale * window_object.transform.localScale.y,
                                                         Scale * window_object.transform.localScale.z);
        window_object.transform.FindChild("ok_button")
                               .GetComponent<buttonHandler>().OnClick += ok_button_clicked;
        window_object.transform.FindChild("cancel_button")
                               .GetComponent<buttonHandler>().OnClick += cancel_button_clicked;
        var textBox = window_object.transform.FindChild("textbox")
                               .GetComponent<TextBoxBehaviour>();
        textBox.Text = content_text;
        textBox.size *= Scale;
        textBox.refreshOnce = true;
        
        if (parent != null)
        {
            window_object.transform.parent = parent.transform;
        }
        
        window_object.transform.localPosition = new Vector3(0, 0, 0);
        window_object.transform.position = new Vector3(window_object.transform.position.x + offsetToGlobalPosition.x,
                                                       window_object.transform.position.y + offsetToGlobalPosition.y,
                                                       window_object.transform.position.z + offsetToGlobalPosition.z);
    }
    
    /// <summary>
    /// Allows or denies this instance and any other future instances to show multiple windows at same time.
    /// </summary>
    /// <param name="b">if set to <c>true</c> [b].</param>
    public static void allowMultipleInstances(bool b)
    {
        multipleInstances = b;
    }
    
    /// <summary>
    /// Handles the button click event from dialog's ok button.
    /// </summary>
    /// <param name='sender'>
    /// Sender.
    /// </param>
    private void ok_button_clicked(buttonHandler sender)
    {
        dialogResult = true;
        handleButtonClick();
    }
    
    /// <summary>
    /// Handles the button click event from dialog's cancel button.
    /// </summary>
    /// <param name='sender'>
    /// Sender.
    /// </param>
    private void cancel_button_clicked(buttonHandler sender)
    {
        dialogResult = false;
        handleButtonClick();
    }
    
    /// <summary>
    /// Handles the button click event by restoring and cleaning up window before any of the event delegate is called
    /// </summary>
    private void handleButtonClick()
    {
        var textBox = window_object.transform.FindChild("textbox").GetComponent<TextBoxBehaviour>();
        
        textBox.Text = string.Empty; // clean up textbox gameobject!
        textBox.refreshOnce = true;
        TouchHandler.getInstance().enableTouchHandling = true;
        window_object.transform.FindChild("ok_button")
                               .GetComponent<buttonHandler>().OnClick -= ok_button_clicked;
        window_object.transform.FindChild("cancel_button")
                               .GetComponent<buttonHandler>().OnClick -= cancel_button_clicked;
        window_object.transform.localScale = new Vector3(window_object.transform.localScale.x / Scale,
                                                         window_object.transform.localScale.y / Scale,
                                                         window_object.transform.localScale.z / Scale);
        textBox.size /= Scale;
        GameObjectRepository.getInstance().returnObject(PREFAB_URI, window_object);
        instancesList.Remove(this);
        
        if (_onButtonClick != null)
        {
            _onButtonClick(this, dialogResult);
        }
    }
}
