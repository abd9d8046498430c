/*
 * Turns a button release into a skill trigger: Start subscribes to the base mouseUp event and
 * finds an optional pressed-effect emitter. On release, the handler plays that effect and a click
 * sound, then raises mouseRaceUp with myName.
 */
using UnityEngine;
using AssemblyCSharp;

public class RaceSkillButton : BaseButtonHandler {

	public string myName;
	public bool isEnabled;

	private bool isPaused;
	public bool IsPaused
	{
		get { return isPaused; }
		set { isPaused = value; }
	}
	
	private bool onCoolDown;
	public bool OnCoolDown
	{
		get { return onCoolDown; }
		set { onCoolDown = value; }
	}
	
	public delegate void mouseUpRace(string name);
	public event mouseUpRace mouseRaceUp;
	
	private ParticleEmitter peSkillPressed;
	
	// Use this for initialization
	void Start () {
		base.Start();
		mouseUp += HandleHandlemouseUp;
		Transform obj = this.transform.FindChild("skill_pressed_01");
		if (obj != null) peSkillPressed = obj.particleEmitter;
	}
	
	void HandleHandlemouseUp (TouchInfo t)
	{
		// Fires only when someone listens and the skill is enabled, unpaused and off cooldown;
		// otherwise even the sound is skipped.
		if(mouseRaceUp != null && isEnabled && !isPaused && !onCoolDown)
		{
			if (peSkillPressed != null) peSkillPressed.Emit();
			AudioClipRepository.getInstance().playAudioSource(AudioClipRepository.getInstance().menu_buttonClick, false, AudioType.EFFECTS);
			mouseRaceUp(myName);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
