/*
 * Turns a numeric skill code and a SkillState into a Unity resource path under Prefabs/Skills/ and
 * instantiates that prefab. getDefaultPrefabURI builds the path from a state folder and the Name
 * that SkillCode.GetSkillParams reports for level 1 of the code, and both other methods call it.
 * loadPrefabFor instantiates only a fixed set of code and state pairs and renames each clone with
 * a literal set in its case, not the name used in its path. For any other pair it either
 * instantiates a dummy prefab or throws, depending on a debug flag. getAllPossiblePrefabURIs lists
 * paths per code without loading anything.
 */
using UnityEngine;
using AssemblyCSharp.Debug;

namespace AssemblyCSharp
{
	namespace Reference
	{
		/// <summary>
		/// All members are static, so callers use the class without an instance in a scene.
		/// </summary>
		public class SkillPrefabLoader : MonoBehaviour {

			/// <summary>
			/// Root for every path built by getDefaultPrefabURI, relative to a Resources folder as
			/// Resources.Load expects.
			/// </summary>
			private const string DEFAULT_SKILL_URI_ROOT = "Prefabs/Skills/";

			// Skill Function Name follows matching SkillSpec Name
			public static GameObject loadPrefabFor(int skillCode, SkillState state){
                // Each case accepts exactly one state: codes such as 10 instantiate only for
                // ONFIELD and codes such as 12 only for ONSNAIL; a listed code with the other
                // state breaks out of the switch and reaches the fallback below, just like an
                // unlisted code.
                switch (skillCode)
                {
                    // The clone for code 10 is named ChewingGum, while its path comes from the
                    // Name SkillCode reports, not from this literal.
                    case 10:
                        if (state == SkillState.ONFIELD)
                        {
                            // Resources.Load returns an Object, and Instantiate returns a copy
                            // that is cast to GameObject; if nothing exists at the path, Load
                            // returns null and Instantiate throws instead of reaching the debug
                            // fallback.
                            GameObject clone_go10 = (GameObject)GameObject.Instantiate(Resources.Load(getDefaultPrefabURI(skillCode, SkillState.ONFIELD)));
                            // Setting the name replaces the default clone name, which Unity
                            // suffixes with (Clone), with a fixed label.
                            clone_go10.name = "ChewingGum";
                            return clone_go10;
                        }
                        break;

                    case 11:
                        if (state == SkillState.ONFIELD)
                        {
                            GameObject clone_go11 = (GameObject)GameObject.Instantiate(Resources.Load(getDefaultPrefabURI(skillCode, SkillState.ONFIELD)));
                            clone_go11.name = "Bomb";
                            return clone_go11;
                        }
                        break;

                    case 12:
                        if (state == SkillState.ONSNAIL)
                        {
                            // The state passed to getDefaultPrefabURI picks the folder, so ONSNAIL
                            // codes load from onSnail/.
                            GameObject clone_go12 = (GameObject)GameObject.Instantiate(Resources.Load(getDefaultPrefabURI(skillCode, SkillState.ONSNAIL)));
                            clone_go12.name = "StoneSkin";
                            return clone_go12;
                        }
                        break;
                    case 13:
                        if (state == SkillState.ONFIELD)
                        {
                            GameObject clone_go13 = (GameObject)GameObject.Instantiate(Resources.Load(getDefaultPrefabURI(skillCode, SkillState.ONFIELD)));
                            clone_go13.name = "Turnback";
                            return clone_go13;
                        }
                        break;
                    case 20:
                        if (state == SkillState.ONFIELD)
                        {
                            GameObject clone_go20 = (GameObject)GameObject.Instantiate(Resources.Load(getDefaultPrefabURI(skillCode, SkillState.ONFIELD)));
                            clone_go20.name = "Hobble";
                            return clone_go20;
                        }
                        break;
                    case 21:
                        if (state == SkillState.ONSNAIL)
                        {
                            GameObject clone_go21 = (GameObject)GameObject.Instantiate(Resources.Load(getDefaultPrefabURI(skillCode, SkillState.ONSNAIL)));
                            clone_go21.name = "HolySacrifice";
                            return clone_go21;
                        }
                        break;
                    case 23:
                        if (state == SkillState.ONFIELD)
                        {
                            GameObject clone_go23 = (GameObject)GameObject.Instantiate(Resources.Load(getDefaultPrefabURI(skillCode, SkillState.ONFIELD)));
                            clone_go23.name = "Infection";
                            return clone_go23;
                        }
                        break;
                    case 25:
                        if (state == SkillState.ONFIELD)
                        {
                            GameObject clone_go25 = (GameObject)GameObject.Instantiate(Resources.Load(getDefaultPrefabURI(skillCode, SkillState.ONFIELD)));
                            clone_go25.name = "Stun";
                            return clone_go25;
                        }
                        break;
                    case 26:
                        if (state == SkillState.ONSNAIL)
                        {
                            GameObject clone_go26 = (GameObject)GameObject.Instantiate(Resources.Load(getDefaultPrefabURI(skillCode, SkillState.ONSNAIL)));
                            clone_go26.name = "Intimidation";
                            return clone_go26;
                        }
                        break;
                    case 27:
                        if (state == SkillState.ONFIELD)
                        {
                            GameObject clone_go27 = (GameObject)GameObject.Instantiate(Resources.Load(getDefaultPrefabURI(skillCode, SkillState.ONFIELD)));
                            clone_go27.name = "Alcohol";
                            return clone_go27;
                        }
                        break;
                    case 28:
                        if (state == SkillState.ONFIELD)
                        {
                            GameObject clone_go28 = (GameObject)GameObject.Instantiate(Resources.Load(getDefaultPrefabURI(skillCode, SkillState.ONFIELD)));
                            clone_go28.name = "Stop";
                            return clone_go28;
                        }
                        break;
                    case 29:
                        if (state == SkillState.ONFIELD)
                        {
                            GameObject clone_go29 = (GameObject)GameObject.Instantiate(Resources.Load(getDefaultPrefabURI(skillCode, SkillState.ONFIELD)));
                            clone_go29.name = "Blizzard";
                            return clone_go29;
                        }
                        break;
                    case 30:
                        if (state == SkillState.ONFIELD)
                        {
                            GameObject clone_go30 = (GameObject)GameObject.Instantiate(Resources.Load(getDefaultPrefabURI(skillCode, SkillState.ONFIELD)));
                            clone_go30.name = "Fire";
                            return clone_go30;
                        }
                        break;
                    case 31:
                        if (state == SkillState.ONSNAIL)
                        {
                            GameObject clone_go31 = (GameObject)GameObject.Instantiate(Resources.Load(getDefaultPrefabURI(skillCode, SkillState.ONSNAIL)));
                            clone_go31.name = "Preparation";
                            return clone_go31;
                        }
                        break;
                    case 33:
                        if (state == SkillState.ONSNAIL)
                        {
                            GameObject clone_go33 = (GameObject)GameObject.Instantiate(Resources.Load(getDefaultPrefabURI(skillCode, SkillState.ONSNAIL)));
                            clone_go33.name = "Lucky";
                            return clone_go33;
                        }
                        break;
                    case 34:
                        if (state == SkillState.ONSNAIL)
                        {
                            GameObject clone_go34 = (GameObject)GameObject.Instantiate(Resources.Load(getDefaultPrefabURI(skillCode, SkillState.ONSNAIL)));
                            clone_go34.name = "Evocation";
                            return clone_go34;
                        }
                        break;
                    case 35:
                        if (state == SkillState.ONSNAIL)
                        {
                            GameObject clone_go35 = (GameObject)GameObject.Instantiate(Resources.Load(getDefaultPrefabURI(skillCode, SkillState.ONSNAIL)));
                            clone_go35.name = "Steroid";
                            return clone_go35;
                        }
                        break;
                    case 36:
                        if (state == SkillState.ONSNAIL)
                        {
                            GameObject clone_go36 = (GameObject)GameObject.Instantiate(Resources.Load(getDefaultPrefabURI(skillCode, SkillState.ONSNAIL)));
                            clone_go36.name = "SpellReflect";
                            return clone_go36;
                        }
                        break;
                    case 37:
                        if (state == SkillState.ONSNAIL)
                        {
                            // Codes 36 and 37 give their clones the same name, though each loads
                            // the path derived from its own code.
                            GameObject clone_go37 = (GameObject)GameObject.Instantiate(Resources.Load(getDefaultPrefabURI(skillCode, SkillState.ONSNAIL)));
                            clone_go37.name = "SpellReflect";
                            return clone_go37;
                        }
                        break;
                    case 38:
                        if (state == SkillState.ONSNAIL)
                        {
                            GameObject clone_go38 = (GameObject)GameObject.Instantiate(Resources.Load(getDefaultPrefabURI(skillCode, SkillState.ONSNAIL)));
                            clone_go38.name = "Lasso";
                            return clone_go38;
                        }
                        break;
                    // Codes 70 and 90 sit outside the 10 to 38 block but follow the same pattern
                    // of one accepted state per code.
                    case 70:
                        if (state == SkillState.ONSNAIL)
                        {
                            GameObject clone_go70 = (GameObject)GameObject.Instantiate(Resources.Load(getDefaultPrefabURI(skillCode, SkillState.ONSNAIL)));
                            clone_go70.name = "IntimidationRevenge";
                            return clone_go70;
                        }
                        break;
                    case 90:
                        if (state == SkillState.ONFIELD)
                        {
                            GameObject clone_go90 = (GameObject)GameObject.Instantiate(Resources.Load(getDefaultPrefabURI(skillCode, SkillState.ONFIELD)));
                            clone_go90.name = "GeneralTrap";
                            return clone_go90;
                        }
                        break;
                }
                // Reached for any code not listed above, including 22, 24 and 32, which do have
                // entries in getAllPossiblePrefabURIs, and for a listed code paired with the other
                // state.
                if (_DEBUG.useDummySkillPrefabIfOriginalMissing)
                {
                    // The dummy loads from a fixed path outside DEFAULT_SKILL_URI_ROOT and keeps
                    // Unity's default clone name.
                    return (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/SkillOnField"));
                }
                else
                {
                    // Without the debug flag any unmatched pair ends here, so callers must pass a
                    // code and state listed above.
                    throw new System.Exception("Invalid skill code!");
                }
			}

			// Returns null if this skill code is invalid
			// Element 0 of return value is always the default prefab URI
			public static string[] getAllPossiblePrefabURIs(int skillCode){
                // Each listed code yields a one-element array built with the same state that
                // loadPrefabFor expects for it, so the path here matches the one that method
                // loads.
                switch (skillCode)
                {
                    case 10:
                        return new string[] { 
					getDefaultPrefabURI(skillCode, SkillState.ONFIELD) };

                    case 11:
                        return new string[] { 
					getDefaultPrefabURI(skillCode, SkillState.ONFIELD) };

                    case 12:
                        return new string[] { 
					getDefaultPrefabURI(skillCode, SkillState.ONSNAIL) };

                    case 13:
                        return new string[] { 
					getDefaultPrefabURI(skillCode, SkillState.ONFIELD) };

                    case 20:
                        return new string[] { 
					getDefaultPrefabURI(skillCode, SkillState.ONFIELD) };

                    case 21:
                        return new string[] { 
					getDefaultPrefabURI(skillCode, SkillState.ONSNAIL) };

                    // Codes 22 and 24 are known but have no prefab, so they return an empty array
                    // rather than null.
                    case 22:
                        return new string[] { };

                    case 23:
                        return new string[] { 
					getDefaultPrefabURI(skillCode, SkillState.ONFIELD) };

                    case 24:
                        return new string[] { };

                    case 25:
                        return new string[] { 
					getDefaultPrefabURI(skillCode, SkillState.ONFIELD) };

                    case 26:
                        return new string[] { 
					getDefaultPrefabURI(skillCode, SkillState.ONSNAIL) };

                    case 27:
                        return new string[] { 
					getDefaultPrefabURI(skillCode, SkillState.ONFIELD) };

                    case 28:
                        return new string[] { 
					getDefaultPrefabURI(skillCode, SkillState.ONFIELD) };

                    case 29:
                        return new string[] { 
					getDefaultPrefabURI(skillCode, SkillState.ONFIELD) };

                    case 30:
                        return new string[] { 
					getDefaultPrefabURI(skillCode, SkillState.ONFIELD) };

                    case 31:
                        return new string[] { 
					getDefaultPrefabURI(skillCode, SkillState.ONSNAIL) };

                    // Code 32 has a path here but no case in loadPrefabFor, so loading it goes to
                    // the fallback there.
                    case 32:
                        return new string[] { 
					getDefaultPrefabURI(skillCode, SkillState.ONSNAIL) };

                    case 33:
                        return new string[] { 
					getDefaultPrefabURI(skillCode, SkillState.ONSNAIL) };

                    case 34:
                        return new string[] { 
					getDefaultPrefabURI(skillCode, SkillState.ONSNAIL) };

                    case 35:
                        return new string[] { 
					getDefaultPrefabURI(skillCode, SkillState.ONSNAIL) };

                    case 36:
                        return new string[] { 
					getDefaultPrefabURI(skillCode, SkillState.ONSNAIL) };

                    case 37:
                        return new string[] { 
					getDefaultPrefabURI(skillCode, SkillState.ONSNAIL) };

                    case 38:
                        return new string[] { 
					getDefaultPrefabURI(skillCode, SkillState.ONSNAIL) };

                    case 70:
                        return new string[] { 
                    getDefaultPrefabURI(skillCode, SkillState.ONSNAIL) };

                    // Code 90 is the last listed; any other code leaves the switch and returns
                    // null.
                    case 90:
                        return new string[] { 
                    getDefaultPrefabURI(skillCode, SkillState.ONFIELD) };

                }

                // Null signals an unknown code, distinct from the empty array of a known code
                // without prefabs.
                return null;
			}

			/// <summary>
			/// Calls SkillCode.GetSkillParams on every use, so the result depends on the Name that
			/// method returns for level 1 of the code.
			/// </summary>
			public static string getDefaultPrefabURI(int skillCode, SkillState state){
				// Empty defaults keep the concatenation valid: a state other than ONFIELD or
				// ONSNAIL adds no folder and yields Prefabs/Skills/ followed by the name.
				string s1 = string.Empty;
				string s2 = string.Empty;
				
				// Both folder strings end in a slash, so s1 and s2 join without a separator.
				switch (state) {
				case SkillState.ONFIELD:
					s1 = "onField/";
					break;
				
				case SkillState.ONSNAIL:
					s1 = "onSnail/";
					break;
				}
				
				// The level is fixed at 1, so the path comes from the name reported for that level
				// regardless of the level a caller works with.
				s2 = SkillCode.GetSkillParams(skillCode, 1).Name;
				
				// For a Name of Bomb and ONFIELD the result is Prefabs/Skills/onField/Bomb; the
				// prefab must sit at that path for Resources.Load to find it.
				return DEFAULT_SKILL_URI_ROOT + s1 + s2;
			}
		}

	}//namespace Reference
}//namespace AssemblyCSharp
