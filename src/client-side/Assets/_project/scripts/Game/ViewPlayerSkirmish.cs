using UnityEngine;
using AssemblyCSharp;
using AssemblyCSharp.Game;

/// <summary>
/// A snail on the race board (the GameObject "ViewPlayer&lt;id&gt;", a snail model from Prefabs/MenuSnail): follows its
/// player's position along the lane, crawls on every push while PlayAnimation is on, lifts for the rocket and plays
/// the throw and hit animations the skill views ask for.
/// </summary>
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

	/// <summary>Makes the snail view of player at startPos (the start of its lane), scaled to size.</summary>
	public static ViewPlayerSkirmish createPlayerView(Player player, Vector3 startPos, Vector3 size)
	{
		GameObject snail = (GameObject)Instantiate(Resources.Load(SNAIL_PREFAB));
		snail.name = "ViewPlayer" + player.Id;
		snail.transform.localScale = size;
		ViewPlayerSkirmish view = snail.AddComponent<ViewPlayerSkirmish>();
		view.player = player;
		view.startPosition = startPos;
		view.transform.position = view.Position;
		player.OnPush += view.onPush;
		return view;
	}

	/// <summary>The player (model) shown.</summary>
	public Player Player
	{
		get { return player; }
	}

	/// <summary>Where the player's position puts the snail in the world (lifted while the rocket smooth is on).</summary>
	public Vector3 Position
	{
		get
		{
			Vector3 lift = smoothDuration > 0 ? smoothMax * Mathf.Clamp01(smoothTime / smoothDuration) : Vector3.zero;
			return startPosition + new Vector3(0, 0, player.Position * ViewMapSkirmish.MyModelToWorldScale) + lift;
		}
	}

	/// <summary>The snail model's GameObject (this one).</summary>
	public GameObject MyPlayerObject
	{
		get { return gameObject; }
	}

	/// <summary>Whether the snail crawls on its pushes (off while paused, stunned or flying).</summary>
	public bool PlayAnimation
	{
		get { return playAnimation; }
		set { playAnimation = value; }
	}

	/// <summary>Marks the human's snail (its glow child, "glow", is shown).</summary>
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

	/// <summary>Whether the snail faces backwards (TurnBack).</summary>
	public bool TurnedBack
	{
		get { return turnedBack; }
		set { turnedBack = value; }
	}

	/// <summary>Whether the snail is grown by Hulk.</summary>
	public bool IsHulkActive
	{
		get { return isHulkActive; }
		set { isHulkActive = value; }
	}

	/// <summary>The skill view that currently drives the snail's look.</summary>
	public SkillViewBase ActiveSkillView
	{
		get { return activeSkillView; }
		set { activeSkillView = value; }
	}

	/// <summary>The largest lift of the smooth movement (Rocket).</summary>
	public Vector3 SmoothMax
	{
		get { return smoothMax; }
		set { smoothMax = value; }
	}

	/// <summary>Seconds the smooth lift takes to reach SmoothMax.</summary>
	public float SmoothDuration
	{
		get { return smoothDuration; }
		set { smoothDuration = value; }
	}

	/// <summary>While on, the snail rises to SmoothMax; when off, it sinks back.</summary>
	public bool SmoothActive
	{
		get { return smoothActive; }
		set { smoothActive = value; }
	}

	/// <summary>The snail throws a skill (a trap or the lasso).</summary>
	public void AnimateOnLassoDrop(SkillBase skill)
	{
		playClip(THROW_ANIMATION);
	}

	/// <summary>The snail is hit by a bomb.</summary>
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
