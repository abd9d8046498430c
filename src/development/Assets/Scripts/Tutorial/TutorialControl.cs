/*
 * Moves the tutorial through numbered phases. The phase is set by the tutorial buttons, by the
 * countdown ending in phase 8 and by a defence in phase 11. Each new phase is applied once. It
 * sets goTime and AbbleToDefense, switches the button lesson at phases 9, 16 and 17, and shows
 * only the page whose index equals the phase.
 */
using UnityEngine;
using AssemblyCSharp.Game;

// phases: 0-4 intro pages, 5 pump once, 6 pump to 85%, 7 page, 8 countdown, 9 attack lesson, 10 page,
// 11 defence lesson, 12-15 pages, 16 self-cast lesson, 17 on the free race, 19 finished
public class TutorialControl : MonoBehaviour
{
	public InitGameTutorial initGame;
	public GameButtonsScriptTutorial gameButtons;
	public GameObject[] pages;

	private int phases;
	private int appliedPhase = -1;
	private Player tutorialPlayer;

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
			// The tutorial's own snail is the player of field 3.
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
			// goTime is true from phase 8 on, except in phases 9 and 11. For example, phase 10
			// gives true and phase 7 gives false.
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
