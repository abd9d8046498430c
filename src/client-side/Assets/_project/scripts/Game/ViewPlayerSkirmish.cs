/*
 * Puts a snail prefab in the scene for one Player and keeps it at the player's model position.
 * Each Update places it at startPosition, plus the model position along z scaled by
 * ViewMapSkirmish.MyModelToWorldScale, plus a lift. The lift eases in over SmoothDuration while
 * SmoothActive is true and eases back out while it is false. A push plays the crawl clip when
 * PlayAnimation is set, and a clip the prefab lacks is skipped. The remaining flags are only
 * stored here.
 */
using UnityEngine;
using AssemblyCSharp;
using AssemblyCSharp.Game;

public class ViewPlayerSkirmish : MonoBehaviour
{
	private const string SNAIL_PREFAB = "Prefabs/MenuSnail";
	private const string CRAWL_ANIMATION = "crawl";
	private const string THROW_ANIMATION = "throw";
	private const string HIT_ANIMATION = "hit";

	private Player player;
	private Vector3 startPosition;
	private bool playAnimation;
	private bool playerGlowOn;
	private bool turnedBack;
	private bool isHulkActive;
	private SkillViewBase activeSkillView;
	private Vector3 smoothMax;
	private float smoothDuration = 1f;
	private bool smoothActive;
	private float smoothTime;

	public static ViewPlayerSkirmish createPlayerView(Player player, Vector3 startPos, Vector3 size)
	{
		GameObject snail = (GameObject)Instantiate(Resources.Load(SNAIL_PREFAB));
		snail.name = "ViewPlayer" + player.Id;
		snail.transform.localScale = size;
		ViewPlayerSkirmish view = snail.AddComponent<ViewPlayerSkirmish>();
		view.player = player;
		view.startPosition = startPos;
		// Position reads player and startPosition, so both must be set before this line.
		view.transform.position = view.Position;
		player.OnPush += view.onPush;
		return view;
	}

	public Player Player
	{
		get { return player; }
	}

	public Vector3 Position
	{
		get
		{
			// For example, SmoothMax (0,2,0) with duration 1 and smoothTime 0.25 gives a lift of
			// (0,0.5,0). A duration of zero gives no lift.
			Vector3 lift = smoothDuration > 0 ? smoothMax * Mathf.Clamp01(smoothTime / smoothDuration) : Vector3.zero;
			return startPosition + new Vector3(0, 0, player.Position * ViewMapSkirmish.MyModelToWorldScale) + lift;
		}
	}

	public GameObject MyPlayerObject
	{
		get { return gameObject; }
	}

	public bool PlayAnimation
	{
		get { return playAnimation; }
		set { playAnimation = value; }
	}

	public bool PlayerGlowOn
	{
		get { return playerGlowOn; }
		set
		{
			playerGlowOn = value;
			Transform glow = transform.FindChild("glow");
			if (glow != null)
			{
				glow.gameObject.SetActive(value);
			}
		}
	}

	public bool TurnedBack
	{
		get { return turnedBack; }
		set { turnedBack = value; }
	}

	public bool IsHulkActive
	{
		get { return isHulkActive; }
		set { isHulkActive = value; }
	}

	public SkillViewBase ActiveSkillView
	{
		get { return activeSkillView; }
		set { activeSkillView = value; }
	}

	public Vector3 SmoothMax
	{
		get { return smoothMax; }
		set { smoothMax = value; }
	}

	public float SmoothDuration
	{
		get { return smoothDuration; }
		set { smoothDuration = value; }
	}

	public bool SmoothActive
	{
		get { return smoothActive; }
		set { smoothActive = value; }
	}

	public void AnimateOnLassoDrop(SkillBase skill)
	{
		playClip(THROW_ANIMATION);
	}

	public void AnimateOnBombExplosion(SkillBase skill)
	{
		playClip(HIT_ANIMATION);
	}

	void Update()
	{
		if (player == null)
		{
			return;
		}
		// smoothTime stays between 0 and SmoothDuration, so flipping SmoothActive halfway reverses
		// the lift from where it stands.
		smoothTime = Mathf.Clamp(smoothTime + (smoothActive ? Time.deltaTime : -Time.deltaTime), 0, smoothDuration);
		transform.position = Position;
	}

	void OnDestroy()
	{
		if (player != null)
		{
			player.OnPush -= onPush;
		}
	}

	private void onPush(Player p)
	{
		if (playAnimation)
		{
			playClip(CRAWL_ANIMATION);
		}
	}

	private void playClip(string clip)
	{
		if (animation != null && animation[clip] != null)
		{
			animation.Play(clip);
		}
	}
}
