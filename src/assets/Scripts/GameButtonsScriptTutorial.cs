/*
 * Drives the tutorial's skill and target buttons. Once RaceSettings exists, it binds the viewed
 * player's skills to skill buttons and opponents to aim buttons; each frame after that it handles
 * mouse release, lights the hovered target's path glow and resizes cooldown bars. Pressing a skill
 * shows the aim buttons, and releasing on an aim button, or on the same button for self-cast
 * skills, fires through Player.Fire as tutorialPases allows.
 */
using UnityEngine;
using System.Collections.Generic;
using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;

public class GameButtonsScriptTutorial : MonoBehaviour
	{
        /// <summary>
        /// Both maps are filled once, during setup in Update: skill button name to the viewed
        /// player's skill, and aim button name to an opponent's player id.
        /// </summary>
        private Dictionary<string, SkillBase> buttonName_skill_Dictionary = new Dictionary<string, SkillBase>();
        private Dictionary<string, int> buttonName_targetPlayerId_Dictionary = new Dictionary<string, int>();
        /// <summary>
        /// Name of the skill button being held, or null; set in onSkillButtonPressed and cleared by
        /// mouseReleased, and both raycast blocks in Update run only while it is set.
        /// </summary>
        private string pressedSkillButton;
	
        public buttonHandlerTutorial[] skillButtons;//attackse
        public buttonHandlerTutorial[] aimButtons;
        public ParticleAnimator[] pathGlows; //sunwheelglows
        public InitGameTutorial initGame; 
        public TutorialControl control;// tutorialcontrol
        public Camera buttonCamera;
        private Player player;
        /// <summary>
        /// Full-size scale and position of each skill button's cd_plane child, captured in Start as
        /// the baseline the cooldown bar shrinks from.
        /// </summary>
        private Vector3[] defaultCdPlaneScales;
        private Vector3[] defaultCdPlanePositions;
        public bool debug_dontHideTargetButtons;
        /// <summary>
        /// Tutorial step that decides which releases fire; it is written from outside through
        /// TutorialPases and moves from 0 to 1 on the first accepted target release.
        /// </summary>
        private int tutorialPases;
        
        /// <summary>
        /// Remaining and total cooldown per skill, allocated on first use in updateCdLists and
        /// refreshed every frame.
        /// </summary>
        private float[] actualCdList;
        private float[] totalCdList;
        
        private bool tutorialmode = true;
        
		public delegate void phasesChangedEvent(int phaseCount);
		public event phasesChangedEvent PhaseChanged;
	
        public int TutorialPases
        {
            set
            {
                tutorialPases = value;
            }
        }
		
        void Start()
        {
            foreach (buttonHandlerTutorial skillButton in skillButtons)
            {
                skillButton.OnButtonPressed += new buttonHandlerTutorial.buttonEvent(onSkillButtonPressed);
                skillButton.OnButtonReleased += new buttonHandlerTutorial.buttonEvent(onSkillButtonReleased);
            }
            // Aim buttons start blue, and hidden unless debug_dontHideTargetButtons is set; setup
            // in Update later gives each one an opponent's colour.
            foreach (buttonHandlerTutorial aimButton in aimButtons)
            {
                if(!debug_dontHideTargetButtons)
                {
                    aimButton.renderer.enabled = false;
                }
                aimButton.renderer.material.color = Color.blue;
                aimButton.OnButtonPressed += new buttonHandlerTutorial.buttonEvent(onTargetButtonPressed);
                aimButton.OnButtonReleased += new buttonHandlerTutorial.buttonEvent(onTargetButtonReleased);
            }
            defaultCdPlaneScales = new Vector3[skillButtons.Length];
            defaultCdPlanePositions = new Vector3[skillButtons.Length];

            // Every skill button needs a child named cd_plane; otherwise FindChild returns null
            // and the property access throws.
            for (int i = 0; i < skillButtons.Length; i++)
            {
                defaultCdPlaneScales[i] = skillButtons[i].transform.FindChild("cd_plane").localScale;
                defaultCdPlanePositions[i] = skillButtons[i].transform.FindChild("cd_plane").localPosition;
            }
        }
		
        void Update()
        {
            // Setup runs on the first frame in which RaceSettings exists; until then Update
            // returns before handling any input. The viewed player comes from the object named
            // ViewPlayer3.
            if (player == null)
            {
                RaceSettings raceSettings = RaceSettings.getRaceSettingsInstance();
                if (raceSettings == null)
                {
                    return;
                }
                player = GameObject.Find("ViewPlayer3").GetComponent<ViewPlayerSkirmish>().Player;
                int aimCount = 0;
                int skillCount = 0;
                int particleCount = 0;
                // Walks players in RaceSettings order: each takes the next path glow in its
                // colour, each opponent the next aim button, and the viewed player's skills take
                // the skill buttons in SkillList order, with icons from SkillIconLoader. The three
                // arrays must be long enough for these counts.
                foreach (Player aPlayer in raceSettings.getPlayers())
                {
                	Color[] colors;
                	colors = pathGlows[particleCount].colorAnimation;
                	
                	colors[0] = aPlayer.PlayerColor;
                	colors[1] = aPlayer.PlayerColor;
                	colors[2] = aPlayer.PlayerColor;
                	colors[3] = aPlayer.PlayerColor;
                	colors[4] = aPlayer.PlayerColor;
                	
                	// The edited array is assigned back so the animator takes the new colours.
                	pathGlows[particleCount].colorAnimation = colors;
                	particleCount++;
                    if (aPlayer.Id != player.Id)
                    {
                        aimButtons[aimCount].renderer.material.color = aPlayer.PlayerColor;
                        buttonName_targetPlayerId_Dictionary.Add(aimButtons[aimCount].buttonName, aPlayer.Id);
                        aimCount++;
                    }
                    else
                    {
                        foreach (SkillBase skill in aPlayer.DefaultAttributes.SkillList.Values)
                        {
                            buttonName_skill_Dictionary.Add(skillButtons[skillCount].buttonName, skill);
                            skillButtons[skillCount].GetComponent<MeshFilter>().mesh.uv = SkillIconLoader.getSkillMaterial(skill.SkillCode);
                            skillCount++;
                        }
                    }
                }
            }
            if (Input.GetMouseButtonUp(0))
            {
				RaycastHit hit;
    			hit = new RaycastHit();
                buttonHandlerTutorial bHandler = null;
                // When the left button is released with a skill held, a raycast on the RaceButtons
                // layer within 100 units finds the button under the cursor, and landing on an aim
                // button fires at that target.
                if (Physics.Raycast(buttonCamera.ScreenPointToRay(Input.mousePosition), out hit, 100.0f, 1 << LayerMask.NameToLayer("RaceButtons"))
                	&& pressedSkillButton != null)
                {
                	bHandler = hit.collider.gameObject.GetComponent<buttonHandlerTutorial>();
                	// A hit without a buttonHandlerTutorial cancels the selection and ends the
                	// frame early, skipping the glow and cooldown updates.
                	if(bHandler == null)
                	{
                		mouseReleased();
                		return;
                	}
                    foreach (buttonHandlerTutorial theAimButton in aimButtons)
                    {
                        if (bHandler.buttonName == theAimButton.buttonName)
                        {
                            onTargetButtonReleased(theAimButton);
                            break;
                        }
                    }
                }

                // Short-circuit order keeps the dictionary lookup away from a null key; the
                // selection stays only when the release lands on the held skill button and that
                // skill can self-cast, which leaves it for onSkillButtonReleased.
                if (bHandler == null || pressedSkillButton == null || pressedSkillButton != bHandler.buttonName || !buttonName_skill_Dictionary[pressedSkillButton].CanCastSelf)
                {
                    mouseReleased();
                }
            }
            //change the appearance of the path glows when selecting different targets
			RaycastHit info = new RaycastHit();
            buttonHandlerTutorial aHandler = null;
            // The same raycast runs every frame to pick the hovered button for the path glows;
            // with no skill held or nothing hit, every glow is switched off.
            if (Physics.Raycast(buttonCamera.ScreenPointToRay(Input.mousePosition), out info, 100.0f, 1 << LayerMask.NameToLayer("RaceButtons"))
	        	&& pressedSkillButton != null)
            {
                aHandler = info.collider.gameObject.GetComponent<buttonHandlerTutorial>();
                
                if(aHandler != null)
                {
                    // In tutorial phase 9, only the glow of the aim3 target can light, and only
                    // while aim3 is hovered; every other target's glow is turned off.
                    if(control.Phases == 9)// block (green)
                    {
                        foreach(buttonHandlerTutorial theAimButton in aimButtons)
                        {
                            if (theAimButton.buttonName == "aim3" && aHandler.buttonName == "aim3")
                            {
                                int id = buttonName_targetPlayerId_Dictionary[theAimButton.buttonName];
                                // The glow index is player id minus 1, which matches the colouring
                                // in setup when players come in id order starting at 1.
                                pathGlows[id-1].renderer.enabled = true;
                            }
                            else
                            {
                                int id = buttonName_targetPlayerId_Dictionary[theAimButton.buttonName];
                                pathGlows[id-1].renderer.enabled = false;
                            }
                        }
                    }
                    else
                    {
                        //pathGlows
                        foreach(buttonHandlerTutorial theAimButton in aimButtons)
                        {
                            // Glows of aim buttons before the hovered one are switched off and the
                            // loop stops there, so later ones keep their state; hovering a button
                            // that is not an aim button switches all of them off.
                            if (aHandler.buttonName == theAimButton.buttonName)
                            {
                                int id = buttonName_targetPlayerId_Dictionary[theAimButton.buttonName];
                                pathGlows[id-1].renderer.enabled = true;
                                break;
                            }
                            int someId = buttonName_targetPlayerId_Dictionary[theAimButton.buttonName];
                            pathGlows[someId-1].renderer.enabled = false;
                        }
                    }
                }
            }else {
                foreach(ParticleAnimator particle in pathGlows)
                {
                    particle.renderer.enabled = false;
                }
            }
            
            
            updateCooldownIndicators();
            turnButtonsOnOff();
        }

        void onSkillButtonPressed(buttonHandlerTutorial sender)
        {
            if (actualCdList[findSkillButtonIdByName(sender.buttonName)] > 0)
                return;

            pressedSkillButton = sender.buttonName;
            // Skills that can target others reveal the aim buttons and grey out any whose player
            // has already finished the race.
            if (buttonName_skill_Dictionary[sender.buttonName].CanCastOther)
            {
                foreach (buttonHandlerTutorial aimButton in aimButtons)
                {
                    aimButton.renderer.enabled = true;
                    int id = buttonName_targetPlayerId_Dictionary[aimButton.buttonName];
                    if (Map.getGlobalReference().GetField(id).MyPlayer.FinishedTheRace)
                    {
                        aimButton.renderer.material.color = Color.grey;
                    }
                }
            }
        }

        void onSkillButtonReleased(buttonHandlerTutorial sender)
        {
            // A self-cast fires at target 0 only when the same button was pressed and released:
            // step 1 raises phase 17 first, step 2 fires without an event, and other steps ignore
            // the release.
            if (buttonName_skill_Dictionary[sender.buttonName].CanCastSelf && sender.buttonName == pressedSkillButton)
            {
            	switch(tutorialPases)
            	{
            		case 1:
            			if(PhaseChanged != null)
						{
            				PhaseChanged(17);
						}
						player.Fire(buttonName_skill_Dictionary[sender.buttonName].SkillCode, 0);
						mouseReleased();
            			break;
            		case 2:
            			player.Fire(buttonName_skill_Dictionary[sender.buttonName].SkillCode, 0);
						mouseReleased();
            			break;
            	}
            }
        }

        void onTargetButtonPressed(buttonHandlerTutorial sender)
        {
        }

        void onTargetButtonReleased(buttonHandlerTutorial sender)
        {
        	if(tutorialmode)
            {
            	switch(tutorialPases) 
            	{
            		// In step 0 only the target with player id 4 is accepted: phase 10 is raised,
            		// the skill fires, and the tutorial moves to step 1; other targets do nothing
            		// here.
            		case 0:
            			if(buttonName_targetPlayerId_Dictionary[sender.buttonName] == 4)
	            		{
	            			if(PhaseChanged != null)
							{
	            				PhaseChanged(10);
							}
	            			player.Fire(buttonName_skill_Dictionary[pressedSkillButton].SkillCode, buttonName_targetPlayerId_Dictionary[sender.buttonName]);
	            			tutorialPases = 1;
	            			mouseReleased();
	            		}
            			break;
            		case 1:
            			player.Fire(buttonName_skill_Dictionary[pressedSkillButton].SkillCode, buttonName_targetPlayerId_Dictionary[sender.buttonName]);
						mouseReleased();
            			break;
            		case 2:
            			player.Fire(buttonName_skill_Dictionary[pressedSkillButton].SkillCode, buttonName_targetPlayerId_Dictionary[sender.buttonName]);
						mouseReleased();
            			break;
            	}
            }else
            {
            	player.Fire(buttonName_skill_Dictionary[pressedSkillButton].SkillCode, buttonName_targetPlayerId_Dictionary[sender.buttonName]);
                mouseReleased();
            }
        }

        void updateCooldownIndicators()
        {
            updateCdLists();
            // Index i pairs skill button i with cooldown slot i, so SkillStates.SkillCodes must
            // list skills in the order setup gave them to buttons, and there must be at least as
            // many skills as skill buttons.
            for (int i = 0; i < skillButtons.Length; i++)
            {
                Transform cdPlane = skillButtons[i].transform.FindChild("cd_plane");
                // The z scale shrinks to the remaining share, and the plane counts as 10 local
                // units at scale 1, so the centre moves by half the lost length and the +z edge
                // stays put: full z 0.1 (length 1) with 40% left gives 0.04, length 0.4, centre
                // +0.3.
                float percentage = actualCdList[i] / totalCdList[i];
                cdPlane.localScale = new Vector3(defaultCdPlaneScales[i].x, defaultCdPlaneScales[i].y, defaultCdPlaneScales[i].z * percentage);
                float defaultCdPlaneWithoutCloseSide = defaultCdPlaneScales[i].z * 10;
                float percentageSize = defaultCdPlaneWithoutCloseSide * percentage;
                cdPlane.localPosition = new Vector3(defaultCdPlanePositions[i].x, defaultCdPlanePositions[i].y, defaultCdPlanePositions[i].z + (defaultCdPlaneWithoutCloseSide / 2) - (percentageSize / 2));
            }
            return;
        }

        void turnButtonsOnOff()
            {
            }
	
        private buttonHandlerTutorial findSkillButtonByName(string name)
        {
            foreach (buttonHandlerTutorial skillButton in skillButtons)
            {
                if (skillButton.buttonName == name)
                {
                    return skillButton;
                }
            }
            return null;
        }
        private int findSkillButtonIdByName(string name)
        {
            for (int i = 0; i < skillButtons.Length; i++)
            {
                if (skillButtons[i].buttonName == name)
                {
                    return i;
                }
            }
            return -1;
        }

        private void updateCdLists()
        {
            if (actualCdList == null)
            {
                // The arrays are sized from SkillList only once; slot 0 of each SkillStates entry
                // is read as the remaining cooldown and slot 1 as the total.
                actualCdList = new float[player.DefaultAttributes.SkillList.Count];
            }
            if (totalCdList == null)
            {
                totalCdList = new float[player.DefaultAttributes.SkillList.Count];
            }
            int i = 0;
            foreach (int skillCode in player.SkillStates.SkillCodes)
            {
                actualCdList[i] = player.SkillStates[skillCode][0];
                totalCdList[i] = player.SkillStates[skillCode][1];
                i++;
            }
        }

        /// <summary>
        /// Clears the held skill, hides the aim buttons unless the debug flag is set, and restores
        /// every skill icon in SkillList order, the order setup used.
        /// </summary>
        public void mouseReleased()
        {
            pressedSkillButton = null;
            if(!debug_dontHideTargetButtons)
            {
                foreach (buttonHandlerTutorial aimButton in aimButtons)
                {
                    aimButton.renderer.enabled = false;
                }
            }
            int i = 0;
            foreach (SkillBase skill in player.DefaultAttributes.SkillList.Values)
            {
                skillButtons[i].GetComponent<MeshFilter>().mesh.uv = SkillIconLoader.getSkillMaterial(skill.SkillCode);
                i++;
            }
        }
    }
