/*
 * Turns the snail 180 degrees about the up axis over TURN_AROUND_TIME when activated, and toggles
 * ViewPlayerSkirmish.TurnedBack. onUpdate drives turnSnailAround each frame. An expiry with a
 * sender toggles the flag back; if the first half-turn has finished, it starts a return half-turn,
 * and the base expiry only runs when that one completes. An expiry with a null sender, or
 * forceExpire, snaps the rotation back to identity instead.
 */
using UnityEngine;

namespace AssemblyCSharp {
public class TurnBackView : SkillViewBase {
	
	#region private fields
	private const float TURN_AROUND_TIME = 0.3f;
	
	private float elapsedTurnTime;
	private bool snailTurnedAround;
	private bool turnSnail;
	private bool expireForced;
	
	private ViewPlayerSkirmish myPlayerView;
	
	#endregion
		
	#region constructor
	public TurnBackView() {}
	#endregion
	
	#region private Methods
	
	/// <summary>
	/// Starting a turn resets the elapsed time so each half-turn begins from zero.
	/// </summary>
	private bool TurnSnail {
		set {
			if (value) {
				elapsedTurnTime = 0.0f;
			}
			turnSnail = value;
		}
	}
	
	#endregion
	#region overridden methods
	
	public override void refreshView (float positionOnField, Reference.SkillState state)
	{
		base.refreshView(positionOnField, state);
		// These are set after the base call, so they override any rotation or scale it applied.
		fieldPrefab.transform.rotation = Quaternion.Euler(new Vector3(270, 90, 0));
		fieldPrefab.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
	}

	public override void forceExpire ()
	{
		expireForced = true;
		resetSnailRotation();
	}
	
	#endregion
	#region SkillViewBase implementation	
	protected override void skillActivated (Game.SkillBase sender)
	{
		if (PlayerView != null) {
			myPlayerView = PlayerView.GetComponent<ViewPlayerSkirmish>();
			myPlayerView.TurnedBack = !myPlayerView.TurnedBack;			
		}
		
		TurnSnail = true;
		setAsActiveSkill();
				
		AudioClipRepository audioClips = AudioClipRepository.getInstance();
		audioClips.playAudioSource(audioClips.skill_turnback, false, AudioType.EFFECTS);
		
		int i = UnityEngine.Random.Range(0, 2);
		
		if (RaceSettings.getRaceSettingsInstance().Owner != null) {
			// play a voice response when it is my skill!
			if (sender.CastingPlayerId == RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.Id && i == 0)
			audioClips.playAudioSource(audioClips.race_laughter.getRandomElement(), false, AudioType.EFFECTS);
		}
	
		base.skillActivated (sender);
	}
	
	
	protected override void skillExpired (Game.SkillBase sender)
	{
		// turnaround expried, now activate the skill that follows
		
		if (fieldPrefab != null)
		{
			// The field prefab is returned under the ONFIELD key, unlike the ONSNAIL objects used
			// by other views.
			GameObjectRepository.getInstance().returnObject(Reference.SkillPrefabLoader.getDefaultPrefabURI(base.Skill.SkillCode, Reference.SkillState.ONFIELD), fieldPrefab);
			fieldPrefab = null;
		}
		
		if (sender != null) {
			if (myPlayerView != null) {
				myPlayerView.TurnedBack = !myPlayerView.TurnedBack;
			}
			
			if (snailTurnedAround) {
				TurnSnail = true;
			} else
			if (turnSnail) {
				resetSnailRotation();
				turnSnail = false;
			}
		} else {
			resetSnailRotation();
		}
	}

	
	protected override void onUpdate ()
	{
		
		if (turnSnail && !expireForced) {
			turnSnailAround();
		}
		
	}
	#endregion
	
	private void turnSnailAround() {
		if (expireForced) {
			return;
		}
			
		float totalRot = 0;
		// With deltaTime 0.1, the first two frames each rotate by PI/3 (elapsed 0.2). On the third
		// frame, 0.3 is not < 0.3, so it rotates PI*(0.3-0.2)/0.3 = PI/3, for a total of exactly
		// PI.
		if (elapsedTurnTime + Time.deltaTime < TURN_AROUND_TIME) {
			totalRot = Mathf.PI * Time.deltaTime / TURN_AROUND_TIME;
			elapsedTurnTime += Time.deltaTime;
		} else {
			totalRot = Mathf.PI * (TURN_AROUND_TIME - elapsedTurnTime) / TURN_AROUND_TIME;
			TurnSnail = false;
			elapsedTurnTime += Time.deltaTime;
			snailTurnedAround = !snailTurnedAround;
			// The flag toggles after each half-turn, so the base expiry fires only after the
			// return turn ends.
			if (!snailTurnedAround) {
				base.skillExpired(null);
			}
		}
		
		// This two-argument RotateAround takes its angle in radians, so PI is a half-turn.
		playerView.transform.RotateAround(new Vector3(0.0f, 1.0f, 0.0f), totalRot);
	}
	
	private void resetSnailRotation() {
		// The identity quaternion, which discards any partial turn.
		playerView.transform.rotation = new Quaternion(0, 0, 0, 1);
		TurnSnail = false;
		snailTurnedAround = false;
	}
	
	}
}
