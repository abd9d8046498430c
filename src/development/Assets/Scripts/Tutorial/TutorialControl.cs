using UnityEngine;
using AssemblyCSharp.Game;

/// <summary>
/// The tutorial's state machine. The tutorial scripts read and set Phases (NextButton steps it, PumpButtonTutorial
/// moves 5 to 6 to 7, GameButtonsScriptTutorial reports 10 and 17 through PhaseChanged, EndRaceScriptTutorial sets
/// 19), and each phase decides whether the race runs (InitGameTutorial.goTime), whether a shake defends
/// (InitGameTutorial.AbbleToDefense) and which skill lesson the skill buttons give (GameButtonsScriptTutorial.TutorialPases).
/// <list type="bullet">
/// <item>0-4: intro pages (next); 5: pump once; 6: pump the meter up to 85%; 7: page (next).</item>
/// <item>8: the countdown and the start; 9 once the race is on. From 8 on the race runs except in 9 and 11.</item>
/// <item>9: attack lesson, race held: fire a skill at the green target (player 4), then 10.</item>
/// <item>10: page (next); 11: defence lesson, race held: defend (button or shake), then 12.</item>
/// <item>12-15: pages (next); 16: self-cast lesson (once the skill is off cooldown): cast a skill on yourself, then 17.</item>
/// <item>17 and on: the free race, skills and defence open; 19 when the player has finished.</item>
/// </list>
/// </summary>
public class TutorialControl : MonoBehaviour
{
	/// <summary>
	/// The tutorial race.
	/// </summary>
	public InitGameTutorial initGame;

	/// <summary>
	/// The skill and target buttons.
	/// </summary>
	public GameButtonsScriptTutorial gameButtons;

	/// <summary>
	/// What to show in each phase (pages[i] is shown while Phases is i; a missing entry shows nothing).
	/// </summary>
	public GameObject[] pages;

	private int phases;
	private int appliedPhase = -1;
	private Player tutorialPlayer;

	/// <summary>
	/// The current phase of the tutorial; setting it applies the phase's rules.
	/// </summary>
	public int Phases
	{
		get { return phases; }
		set
		{
			phases = value;
			applyPhase();
		}
	}

	void Start()
	{
		if (gameButtons != null)
		{
			gameButtons.PhaseChanged += onPhaseChanged;
		}
		applyPhase();
	}

	void Update()
	{
		if (tutorialPlayer == null && initGame != null && initGame.Mymap != null)
		{
			tutorialPlayer = initGame.Mymap.GetField(3).MyPlayer;
			tutorialPlayer.OnDefense += onDefense;
		}
		if (phases == 8 && initGame != null && initGame.timeToRace <= 0)
		{
			Phases = 9;
		}
	}

	private void onPhaseChanged(int phaseCount)
	{
		Phases = phaseCount;
	}

	private void onDefense(Player p)
	{
		if (phases == 11)
		{
			Phases = 12;
		}
	}

	private void applyPhase()
	{
		if (appliedPhase == phases)
		{
			return;
		}
		appliedPhase = phases;
		if (initGame != null)
		{
			initGame.goTime = phases >= 8 && phases != 9 && phases != 11;
			initGame.AbbleToDefense = phases == 11 || phases >= 17;
		}
		if (gameButtons != null)
		{
			if (phases == 9)
			{
				gameButtons.TutorialPases = 0;
			}
			else if (phases == 16)
			{
				gameButtons.TutorialPases = 1;
			}
			else if (phases == 17)
			{
				gameButtons.TutorialPases = 2;
			}
		}
		if (pages != null)
		{
			for (int i = 0; i < pages.Length; i++)
			{
				if (pages[i] != null)
				{
					pages[i].SetActive(i == phases);
				}
			}
		}
	}
}
