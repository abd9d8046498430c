using UnityEngine;

namespace AssemblyCSharp{
public class StopView : SkillViewBase {
	
	
	private ParticleEmitter birds = null;
	private GameObject myStop = null;
	private Animation stopAnimation = null;
	private Quaternion startRotation;
	
	private bool firstUpdate = true;
	
	public StopView() {}

	public override void refreshView (float positionOnField, Reference.SkillState state)
	{
		InitFieldPrefab();
		setGameObjectWorldPosition(fieldPrefab, positionOnField);
		
		// The child's starting local rotation, restored on expiry after the animation has turned
		// it.
		startRotation = fieldPrefab.transform.FindChild("skill_stobtable_01").transform.localRotation;
		
		//check if there is already a similar skill on the field -> deactivate the particle emitter so that the new one can create the animation
		ParticleEmitter pe = fieldPrefab.transform.FindChild("glow").GetComponent<ParticleEmitter>();
		pe.emit = false;
		pe.emit = true;

	}

	protected override void skillActivated (Game.SkillBase sender)
	{
		// stopAnimation is assigned only in the first onUpdate, so activation has to come after at
		// least one update.
		stopAnimation.Play();
		playerView.PlayAnimation = false;
		
		//play sound
		AudioClipRepository audioClips = AudioClipRepository.getInstance();
		audioClips.playAudioSource(audioClips.skill_stop, false, AudioType.EFFECTS);
		
		// The int overload of Random.Range excludes the upper bound, so i is 0 or 1. The laugh
		// plays about half the times the owner casts the skill.
		int i = UnityEngine.Random.Range(0, 2);
		
		if (RaceSettings.getRaceSettingsInstance().Owner != null) {
			// play a voice response when it is my skill!
			if (sender.CastingPlayerId == RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.Id && i == 0)
				audioClips.playAudioSource(audioClips.race_laughter.getRandomElement(), false, AudioType.EFFECTS);
		}
		
	}
	
	
	protected override void skillExpired (Game.SkillBase sender)
	{
		// Null only when expiry comes before the first onUpdate has set things up. Then the reset
		// of rotation and animation is skipped.
		if (stopAnimation != null) {
			myStop.transform.FindChild("skill_stobtable_01").transform.localRotation = startRotation;
			// A second half turn (Mathf.PI radians about the y axis). Together with the one in the
			// first update, it brings the prefab back to its original facing.
			myStop.transform.RotateAround(new Vector3(0.0f, 1.0f, 0.0f), Mathf.PI);
			stopAnimation.Stop();
		}
		
		playerView.PlayAnimation = true;

		base.skillActivated(sender);
		base.skillExpired (sender);
	}
	
	protected override void onUpdate ()
	{
		
		// Setup is deferred to the first update and runs only once.
		if (firstUpdate)
		{
			firstUpdate = false;
			InitFieldPrefab();
			myStop = fieldPrefab;
			
			stopAnimation = myStop.transform.FindChild("skill_stobtable_01").animation;
			//stop the first Animation, because every animation is in the "animation.list" playing, and at the begin they are all active, so just stop the animation
			stopAnimation.Stop();
			
			myStop.transform.RotateAround(new Vector3(0.0f, 1.0f, 0.0f), Mathf.PI);
			myStop.transform.position = new Vector3(myStop.transform.position.x, myStop.transform.position.y, myStop.transform.position.z + 2.0f);
			
		}
	}
	
	
}
}
