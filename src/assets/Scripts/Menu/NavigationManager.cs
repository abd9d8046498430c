/*
 * Keeps the menu history as a stack of screen IDs, with the current screen on top.
 * NavigatingToNewScreen pushes IDs, TryJumpingToExistingScreen cuts the stack back to an earlier
 * screen, and the back methods pop it after collapsing repeated runs through RemovePatterns,
 * returning the new top. Errors in the back methods are logged rather than thrown.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;

namespace AssemblyCSharp
{
    public class NavigationManager
    {
        private List<int> screenIDStack = new List<int>();
        public List<int> screenBlackList = new List<int>();

        public int CurrentScreenID
        {
            get
            {
                // -1 stands for an empty history.
                int ret = -1;
                if (screenIDStack.Count > 0)
                {
                    ret = screenIDStack[screenIDStack.Count - 1];
                }
                return ret;
            }
        }

        public void NavigatingToNewScreen(int screenID)
        {
            // Repeating the current screen or passing a blacklisted ID leaves the history
            // unchanged, so neither is ever pushed.
            if (CurrentScreenID == screenID || screenBlackList.Contains(screenID))
            {
                return;
            }

            screenIDStack.Add(screenID);
        }

        public bool TryJumpingToExistingScreen(int screenID)
        {
            if (!screenIDStack.Contains(screenID))
            {
                UnityEngine.Debug.Log("Tried to jump to the screen with ID " + screenID + ", but the navigation stack didn't contain it.");
                return false;
            }

            // Cuts back to the latest occurrence: with [1,4,7,4,9], jumping to 4 finds index 3 and
            // removes only 9.
            int index = screenIDStack.LastIndexOf(screenID);
            if (index + 1 < screenIDStack.Count)
            {
                screenIDStack.RemoveRange(index + 1, screenIDStack.Count - (index + 1));
            }
            return true;
        }

        public int NavigateBack()
        {
            try
            {
                CheckRemoveDuplicates();
                // On an empty stack this throws; the catch logs it and CurrentScreenID then
                // returns -1.
                screenIDStack.RemoveAt(screenIDStack.Count - 1);
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError(e.Message);
            }
            return CurrentScreenID;
        }

        public int NavigateBackWithExceptions(List<int> exceptionSceneIDs)
        {
            try
            {
                if(exceptionSceneIDs.Count() > 0)
                {
                    //for multiple exceptions
                    while(exceptionSceneIDs.Contains(GetPreviousScreenId()))
                    {
                        UnityEngine.Debug.Log("Removing sceneID" + GetPreviousScreenId());
                        screenIDStack.RemoveAt(screenIDStack.Count - 2);                 
                    }                                              
                }
                NavigateBack();
                
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError(e.Message);
            }
            return CurrentScreenID;
        }

        public int GetPreviousScreenId()
        {
            try
            {
                return screenIDStack.ElementAt(screenIDStack.Count - 2);
            }
            catch
            {
                return MenuHandler.GetInstance().mainSceneId;
            }
        }

        public void CheckRemoveDuplicates()
        {
            screenIDStack = RemovePatterns<int>(screenIDStack);
        }

        /// <summary>
        /// Collapses any run that is immediately repeated: after appending list[i], it checks
        /// whether the next elements equal the last 1, 2, … accumulated items and skips them if so.
        /// [1,2,3,2,3,4] skips the second 2,3 and gives [1,2,3,4]; it recurses until a pass removes
        /// nothing.
        /// </summary>
        static List<T> RemovePatterns<T>(List<T> list)
        {
            List<T> returnList = new List<T>();
            List<T> tempList = new List<T>();
            for (int i = 0; i < list.Count; i++)
            {
                returnList.Add(list[i]);
                tempList.Add(list[i]);

                int offset = -1;
                for (offset = 1; offset < tempList.Count + 1; offset++)
                {
                    List<T> L = tempList.Skip(tempList.Count - offset).ToList();

                    bool found = true;
                    for (int j = 0; j < L.Count() && found; j++)
                    {
                        if (i + 1 + j < list.Count)
                        {
                            found = list[i + 1 + j].Equals(L[j]);
                        }
                        else
                        {
                            found = false;
                        }
                    }
                    if (found)
                    {
                        //remove repetition
                        tempList = new List<T>();
                        i += L.Count;
                        break;
                    }
                }

            }
            if (returnList.Count != list.Count)
            {
                return RemovePatterns<T>(returnList);
            }
            return returnList;
        }
    }
}
