using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp.DBObj;
using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;

namespace AssemblyCSharp
{
	/// <summary>
	/// Builds the race model: one Player per field, the owner's snail and the enemy snails, the AI,
	/// the auto-pumpers, coins and stars. StepTime then drives the countdown and the race.
	/// </summary>
	public class CreateGame
	{
		private class PlayerColors
		{
			private static Color[] clr;
			
			static PlayerColors()
			{
				clr = new Color[4] {Color.yellow, Color.blue , Color.red,        new Color(0.6f, 0f, 0.6f, 1f)}; 
			}
			

			/// <summary>
			/// Player ids start at 1, and only ids 1 to 4 have a colour.
			/// </summary>
			public Color this[int player_id] {
				get {
					return clr[player_id-1];
				}
			}
		}

		/// <summary>
		/// Calls Pump on its player at a random rate drawn from [min, max] per second. The rate is
		/// stored as an interval, so a rate of 4 means a pump every 0.25 s.
		/// </summary>
		public class Pumper
		{
			float pumpingpiece;
			float currentPumpingpiece;
			float pumpingMin;
			float pumpingMax;

			Player myPlayer;

			public Pumper(float min, float max, Player p)
			{
				pumpingMin = min;
				pumpingMax = max;
				pumpingpiece = UnityEngine.Random.Range(pumpingMin,pumpingMax);
				pumpingpiece = 1f/pumpingpiece;

				myPlayer = p;
				// Every push draws a new rate and restarts the interval.
				p.OnPush += HandlePOnPush;
			}

			void HandlePOnPush (Player pp)
			{
				pumpingpiece = UnityEngine.Random.Range(pumpingMin,pumpingMax);
				pumpingpiece = 1f/pumpingpiece;
				currentPumpingpiece = 0f;
			}
			
			public void stepPumping(float time)
			{
				currentPumpingpiece += time;
				// At most one pump per step. The overshoot carries into the next interval.
				if(currentPumpingpiece > pumpingpiece)
				{
					myPlayer.Pump();
					currentPumpingpiece -= pumpingpiece;
				}
			}
		}
		
		private float playerPumpingMin;
		private float playerPumpingMax;
		float[] enemyPumpingMin;
		float[] enemyPumpingMax;
		
		/**
		 *  Datenbankobjekt, welches alle Statistiken vom Spieler beinhält.
		 */
		Statistics myStat;
		
		/**
		 *  Datenbankobjekt, welches alle Werte des Schneckenobjektes beinhaltet.
		 *  In diesem Fall ist es das Schneckenobjekt des Players.
		 */
		Snails myPlayerSnail;
		
		/**
		 *  Liste der Schneckenobjekten, welche von Computerspielern verwendet werden.
		 */
		List<Snails> enemys;
		
		/**
		 *  Liste der Schnecken-KI-Objekten, welche von Computerspielern verwendet werden.
		 */	
		List<SnailAI> enemyAIPropertys;
		
		/**
		 *  Zählt wie viele AI's bereits verteilt wurden.
		 */
		int aiCounter;
		
		float maxSpeed = 30f;
		float delayBetweenPushes = 1f;
		float pumpMaximumValue = 15f;
		float pumpIncrementValue = 0.1f;
		
		float speedMitigationModifier = 1f;
		int shakesRequiredToTriggerDefense = 1;
		
		float defaultForce;
		
		float pumpMitigationModifier = 1f;
		
		int numberOfPlayers = 1;
		int fieldLength = 750;
		int fieldDistance = 50;
		
		/**
		 *  Feld vom Spieler aus dem Hauptmenü.
		 */
		int fieldOfPlayerFromMenu = 1;
		
		/**
		 * 	Wartezeit nach einem Start.
		 */
		float CooldownOnRaceStart = 3f;
		
		/**
		 *  Gibt an welche Farben die Spieler bekommen sollen.
		 */
		PlayerColors playerColors = new PlayerColors();
		
		bool useFieldFromMenu;
		
		Map map;
		public AssemblyCSharp.Game.Map MyMap {
			get {
				return map;
			}
		}
		
		public List<Pumper> pumperForPlayers;
		
		/**
		 * 
		 *  Zeit bis das Rennen losgeht Linearer Countdown:3,2,1,GO!
		 */
		float timeToRace = 5f;
		
		/**
		 * generiert Coins und difuse Items.
		 */
		AssemblyCSharp.Game.RewardGenerator generator;
		
		/**
		 * Wird für Coin-generation.
		 */
		int numberOfCoins;
		
		/**
		 * Wird für Coin-generation.
		 */
		int numberOfCoinGroups;
		
		List<float> positionsOfStars;
		
		/**
		 * Stellt eine globale Sammlung von Statistik, Spielern, usw. Informationen dar
		 */
		RaceSettings raceSettings;
		
		/**
		 * Wird für Coin-generation.
		 */
		float distanceBetweenCoins;
		
		bool raceStarted = false;
		
		public CreateGame(float playerPumpingMin, float playerPumpingMax, Statistics myStat, Snails myPlayerSnail,
    							List<Snails> enemys, List<SnailAI> enemyAIPropertys, float maxSpeed, float defaultForce,
			                    float delayBetweenPushes, float pumpMaximumValue, float pumpIncrementValue, 
			                    float speedMitigationModifier, float pumpMitigationModifier,
			                    int shakesRequiredToTriggerDefense, int numberOfPlayers, int fieldLength,
			                    int fieldDistance, int fieldOfPlayerFromMenu, float CooldownOnRaceStart,
			                    bool useFieldFromMenu, float[] enemyPumpingMin, float[] enemyPumpingMax,
							float timeToRace, int numberOfCoins, int numberOfCoinGroups, float distanceBetweenCoins,List<float> positionsOfStars)
		{	
			raceSettings = RaceSettings.getRaceSettingsInstance();
			
			this.playerPumpingMin = playerPumpingMin;
			this.playerPumpingMax = playerPumpingMax;
			this.myStat = myStat;
			this.myPlayerSnail = myPlayerSnail;
			this.enemys = enemys;
			this.enemyAIPropertys = enemyAIPropertys;
			
			this.maxSpeed = maxSpeed;
			this.defaultForce = defaultForce;
			this.delayBetweenPushes = delayBetweenPushes;
			this.pumpMaximumValue = pumpMaximumValue;
			this.pumpIncrementValue = pumpIncrementValue;
			
			this.speedMitigationModifier = speedMitigationModifier;
			this.pumpMitigationModifier = pumpMitigationModifier;
			this.shakesRequiredToTriggerDefense = shakesRequiredToTriggerDefense;
			
			this.numberOfPlayers = numberOfPlayers;
			this.fieldLength = fieldLength;
			this.fieldDistance = fieldDistance;
			this.fieldOfPlayerFromMenu = fieldOfPlayerFromMenu;
			
			this.CooldownOnRaceStart = CooldownOnRaceStart;
			this.useFieldFromMenu = useFieldFromMenu;
			
			this.enemyPumpingMin = enemyPumpingMin;
			this.enemyPumpingMax = enemyPumpingMax;
			
			pumperForPlayers = new List<Pumper>();
			
			this.timeToRace = timeToRace;
			
			generator = new RewardGenerator();
			
			this.numberOfCoins = numberOfCoins;
			this.numberOfCoinGroups = numberOfCoinGroups;
			this.distanceBetweenCoins =distanceBetweenCoins;
			
			this.positionsOfStars = positionsOfStars;
		}
		
		public void createGameSettings()
		{
			//Erstellung der Map.
			map = new Map();

			//Ruecksetzen des PlayerID Counters.
			Player.ResetPlayerID();
			
			//Ruecksetzen des AI-Counters.
			aiCounter = 0;
			
			//Zufaelligen Platz fuer den Player berechnen (falls das nicht schon von der ui passiert ist).
			if(!useFieldFromMenu)
			{
				// The int Random.Range excludes its upper bound, which gives a field from 1 to
				// numberOfPlayers.
				fieldOfPlayerFromMenu = UnityEngine.Random.Range(1,numberOfPlayers+1);
				UnityEngine.Debug.Log(fieldOfPlayerFromMenu.ToString());
			}
			
			/**
			 * Es kann sein, dass der spieler einen Feldwert erhaelt der einem Gegner gehoert.
			 * Hiermit wird das verhindert.
			 */
			if(numberOfPlayers < fieldOfPlayerFromMenu)
			{
				fieldOfPlayerFromMenu = numberOfPlayers;
			}
			
			/*
			 * Index Counter fuer die Gegnerlisten.
			 */
			int enemyCounter =0;
			
			/*
			 * Jeder Player-Objekt bekommt einen Platz auf der map zugewiesen
			 */
			for(int i = 1; i <= numberOfPlayers; i++)
			{	
				//Haben wir den Spieler ?
				if(i == fieldOfPlayerFromMenu)
				{
					//neues Player Objekt
					Player playerObj = new Player(myStat);
											
					//Spielerfarbe von Colors
					playerObj.PlayerColor = playerColors[playerObj.Id];
					
					//Schneckenobjekt zur RaceSettings hinzufuegen.
					raceSettings.addSnailObject(myPlayerSnail);

					//PlayerObj zu einem SchneckenObject in der Race-Settings hinzufuegen
					raceSettings.addPlayerToSnailObject(myPlayerSnail, playerObj,true);


					SnailAttribute attributes = new SnailAttribute() { Dexterity = myPlayerSnail.SnailAttributes.Dexterity, 
						Speed = myPlayerSnail.SnailAttributes.Speed, Strength = myPlayerSnail.SnailAttributes.Strength };

					setPlayerIndependentAttributeValues(attributes);
					
					//Skillcode und skilllevel aus datenbank zaehlen.
					for(int j = 0; j < myPlayerSnail.SnailSkills.Count; j++)
					{
						SkillBase sb = SkillCode.Decode(myPlayerSnail.SnailSkills[j].SkillCode,myPlayerSnail.SnailSkills[j].SkillLevel);
						// Copies the stored SkillCharge of the matching skill code onto the
						// decoded skill.
						foreach (Skills a in Skills.loadAllSnailSkills(myPlayerSnail.Name))
						{
							if(a.SkillCode == sb.SkillCode)
							{
								sb.SkillCharge =  a.SkillCharge;	
							}
						}
						attributes.AddSkill(myPlayerSnail.SnailSkills[j].SkillCode,sb);
					}
					
					// Relies on exactly one snail being added per loop pass, so the snail for
					// field i sits at index i-1.
					raceSettings[i-1].IngamePlayer.DefaultAttributes = attributes;
					raceSettings [i-1].IngamePlayer.initCoolDownList(CooldownOnRaceStart);
			
					pumperForPlayers.Add( new Pumper(playerPumpingMin,playerPumpingMax,playerObj));	
				}
				else
				{
					Snails enemySnail = enemys[enemyCounter];
				
					raceSettings.addSnailObject(enemySnail);

					//neues Player Objekt
					Player playerObj = new Player(new Statistics()) { DefaultAttributes = new SnailAttribute() };
					
					//Spielerfarbe von Colors
					playerObj.PlayerColor = playerColors[playerObj.Id];
				
					SnailAttribute attributes = new SnailAttribute() { Dexterity = enemySnail.SnailAttributes.Dexterity, 
						Speed = enemySnail.SnailAttributes.Speed, Strength = enemySnail.SnailAttributes.Strength };

					setPlayerIndependentAttributeValues(attributes);
					
					for(int j = 0; j < enemySnail.SnailSkills.Count; j++)
					{
						attributes.AddSkill(enemySnail.SnailSkills[j].SkillCode,
						                    SkillCode.Decode(enemySnail.SnailSkills[j].SkillCode,
						                    enemySnail.SnailSkills[j].SkillLevel));
					}



					//Noch mehr Zuweisungen
					raceSettings.addPlayerToSnailObject(enemySnail, playerObj,false);
				
					//KI verwenden
					buildAIPlayer(raceSettings[i-1].IngamePlayer);

					// Replaces the empty SnailAttribute set when playerObj was created.
					raceSettings[i-1].IngamePlayer.DefaultAttributes = attributes;
					raceSettings [i-1].IngamePlayer.initCoolDownList(CooldownOnRaceStart);
					
					pumperForPlayers.Add( new Pumper(enemyPumpingMin[enemyCounter],enemyPumpingMax[enemyCounter],playerObj));
					enemyCounter++;
				}	
			}				
			
			//Fuer jeden Player wird ein neues Field zur Map hinzugefuegt.
			addPlayersToMap();
			
			//Coins und items werden auf der Map generiert.
			generator.generateCoins(map, numberOfCoins,numberOfCoinGroups,distanceBetweenCoins);
			generator.generateStars(map,positionsOfStars);
		}
		
		/// <summary>
		/// Hands out the AI objects round robin. With 2 AIs and 3 enemies the order is 0, 1, 0. One
		/// AI object can be subscribed to several players.
		/// </summary>
		private void buildAIPlayer(Player player_model)
		{	
			//Pruefen, ob KI-Objekte vorhanden sind.
			if(enemyAIPropertys.Count != 0)
			{
				//Falls der counter im array von den KI-Objekten seine Grenzen sucht, geht es von vorne weiter.
				aiCounter %= enemyAIPropertys.Count;

				//KI-objektre von unter "aiCounter" von liste hinzufuegen.
				player_model.AI_Instance = enemyAIPropertys[aiCounter];
				
				player_model.AI_Instance.subscribePlayer(player_model);
				
				//ai counter erhoehen
				aiCounter++;
			}
			else
			{
				// An empty AI list leaves the enemy without AI.
				player_model.AI_Instance = null;
			}
		}	
		
		/**
		 * Werte von den Attributen die nicht durch den Player veraendern werden, werden von der ui zugewiesen. 
		 */
		private void setPlayerIndependentAttributeValues(SnailAttribute attributes)
		{
			attributes.SpeedMax = maxSpeed;
			attributes.DelayBetweenPushes = delayBetweenPushes;
			attributes.Force = defaultForce;
			attributes.PumpIncrementValue = pumpIncrementValue;
			attributes.PumpMaximiumValue = pumpMaximumValue;
			attributes.PumpMitigationModifier = pumpMitigationModifier;
			attributes.ShakesRequiredForDefense = shakesRequiredToTriggerDefense;
			attributes.SpeedMitigationModifier = speedMitigationModifier;
		}
		
		
		/**
		 * Playerobjekte aus der raceSetting werden auf der Map hinzugefuegt.
		 */
		private void addPlayersToMap()
		{
			/*
			 * Es werden Player Objecte nach Reihenfolge hinzugefuegt.
			 * Das heisst falls es sich um das 3te Player Objekt handelt, bekommt es das 3te Feld.
			 * */
			
			foreach (Player p in raceSettings.getPlayers())
			{
				map.AddField(new Field(p) { Length = fieldLength, Distance = fieldDistance});
				p.Map = map;
			}
		}

		/// <summary>
		/// The countdown check comes before the decrement, so the race starts on the first step
		/// after timeToRace reaches 0 or less. At exactly 0 both blocks run in the same step.
		/// Pumpers already run during the countdown.
		/// </summary>
		public void StepTime(float dt)
		{
			//Checkt ob Countdown abgelaufen ist.
			if(timeToRace <= 0)
			{
				//Rennen schon gestartet?
				if(!raceStarted)
				{
					raceStarted = true;
					
					//Wird einmalig ausgefuert, umPlayer anzuschupsen.
					foreach(Field f in map.GetFieldList())
					{
						// Every player gets one forced push at the start, and only once.
						f.MyPlayer.forcePush();
					}
				}	
				
				map.StepTime(dt);
			}
			
			if(timeToRace >= 0)
			{
				//Countdown bis zur Start GO!
				timeToRace -= dt;
				
				//update Ready, 3,2,1....
				map.StepTimeToRace(dt);
			}
			
			foreach(Pumper p in pumperForPlayers)
			{
				p.stepPumping(dt);
			}
		}
		
		/**
		 * Aufraeumen. Aller SkillObjekte auf Onschnail löschen, falls noch exestieren.
		 */
		public void exit()
		{
			foreach(Field f in map.GetFieldList())
			{	
				foreach(SkillBase s in f.MyPlayer.SkillList)
				{
					s.Expire();
				}
				// Inside the field loop, so an exception is logged and the remaining skills of
				// that field are skipped. The next field is still processed.
				try{
				foreach(SkillPosition d in f.Skills)
				{
					d.skill.Expire();
				}
				} catch (Exception e)
				{
					UnityEngine.Debug.Log(e);
				}
			        
			}
		}
		
	}
}
