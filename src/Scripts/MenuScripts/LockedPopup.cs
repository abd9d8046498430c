using System;
using AssemblyCSharp;
using DBObj = AssemblyCSharp.DBObj;
using UnityEngine;

/// <summary>
/// A simple popup dialog window that shows up in case of an attempt to enter a locked area.
/// </summary>
public class LockedPopup : DialogWindow
{
    /// <summary>
    /// One atlas position per speed tier; ShowDialog picks bronze, silver or gold for requiredBoost
    /// 1, 2 or 3. One instance holds the snail art, the other the sign art.
    /// </summary>
    [Serializable]
    public class BoostedSnails
    {
        public UVUtils.AtlasImagePosition bronze;
        public UVUtils.AtlasImagePosition silver;
        public UVUtils.AtlasImagePosition gold;
    }
    
    public ParticleEmitter peTuningButtonSparkle;
    public ParticleEmitter peTuningButtonGlow;

    public UVSetter snailPicture;
    public UVSetter boostSign;
    public BoostedSnails boostSnailUVs;
    public BoostedSnails boostSignUVs;

    /// <summary>
    /// The DialogWindow's ShowDialog method overloaded to display a locked snail picture and a speed boost sign.
    /// </summary>
    /// <param name="requiredBoost">An integer signifying which speed boost is required for unlocking this area.</param>
    /// <param name="buttons">Which buttons should be available to the player while the popup is active.</param>
    public void ShowDialog(int requiredBoost, DialogButtons buttons)
    {
        string text = string.Empty;

        // Any value other than 1, 2 or 3 matches no case: the text stays empty, both pictures keep
        // their previous UVs, and the dialog is still shown.
        switch (requiredBoost)
        {
            case 1:
                // requiredBoost doubles as the EXTENSION part index. If the current snail already
                // has that part unlocked, the text asks to equip it instead of saying it is
                // required.
                if (DBObj.SkinsDB.getInstance().isPartUnlocked(DBObj.SnailPartType.EXTENSION, requiredBoost, MenuPlayer.getMenuPlayerInstance().CurrentSnail.Name))
                    text = "YOU HAVE TO EQUIP THE BRONZE SPEED PACKAGE! PLEASE GO TO THE UPGRADE PIT!";
                else
                    text = "A BRONZE SPEED PACKAGE IS REQUIRED TO UNLOCK THIS TOURNAMENT! PLEASE GO TO THE UPGRADE PIT!";

                snailPicture.SetUVs(boostSnailUVs.bronze);
                boostSign.SetUVs(boostSignUVs.bronze);
                break;
            case 2:
                if (DBObj.SkinsDB.getInstance().isPartUnlocked(DBObj.SnailPartType.EXTENSION, requiredBoost, MenuPlayer.getMenuPlayerInstance().CurrentSnail.Name))
                    text = "YOU HAVE TO EQUIP THE SILVER SPEED PACKAGE! PLEASE GO TO THE UPGRADE PIT!";
                else
                    text = "A SILVER SPEED PACKAGE IS REQUIRED TO UNLOCK THIS TOURNAMENT! PLEASE GO TO THE UPGRADE PIT!";

                snailPicture.SetUVs(boostSnailUVs.silver);
                boostSign.SetUVs(boostSignUVs.silver);
                break;
            case 3:
                if (DBObj.SkinsDB.getInstance().isPartUnlocked(DBObj.SnailPartType.EXTENSION, requiredBoost, MenuPlayer.getMenuPlayerInstance().CurrentSnail.Name))
                    text = "YOU HAVE TO EQUIP THE GOLD SPEED PACKAGE! PLEASE GO TO THE UPGRADE PIT!";
                else
                    text = "A GOLD SPEED PACKAGE IS REQUIRED TO UNLOCK THIS TOURNAMENT! PLEASE GO TO THE UPGRADE PIT!";

                snailPicture.SetUVs(boostSnailUVs.gold);
                boostSign.SetUVs(boostSignUVs.gold);
                break;
        }

        // Both pictures are set before the base dialog opens with the chosen text.
        this.ShowDialog(text, buttons);
    }
}
