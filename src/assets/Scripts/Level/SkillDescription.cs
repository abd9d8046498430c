/*
 * Fills the skill detail panel for a skill code and level from SkillCode parameters: name,
 * description, price text, stars and the buy or upgrade button. setSkillDesc stores the code and
 * level it shows; setDescriptionInitial shows plain text instead and sets both to -1. The star
 * rating and the owned check read the current snail's stored skills.
 */
using UnityEngine;
using System.Linq;

using AssemblyCSharp.Reference;

using AssemblyCSharp.DBObj;
using AssemblyCSharp;

public class SkillDescription : MonoBehaviour
{
	public TLabel skillName;
	public TLabel skillDesc;
	public TLabel skillPrice;
	public ShowStars stars;
	public ThreeStateUVButton updateButton;
	public UpgradeButtonAtlas buttonAtlas;
	public MeshRenderer chargeX3;
	
	private int mySkillCode;
	private int mySkillLevel;
	
	private Vector3 initialDescPosition = new Vector3(-0.003669126f, 1.138348f, -2.141399f);
	private Vector3 otherDescPosition = new Vector3(-0.003669126f, 1.138347f, -1.678805f);	
	
	public int MySkillCode {
		get {return mySkillCode;}
		set {mySkillCode = value;}
	}
	
	public int MySkillLevel {
		get {return mySkillLevel;}
		set {mySkillLevel = value;}
	}
	
	public void setSkillDesc(int skillCode, int skillLevel) {
		// Parameters for the current and the next level. While below the maximum the next level's
		// price is shown, e.g. level 2 of 3 shows level 3's price; a charge skill at maximum shows
		// the current price, and anything else shows no price.
		SkillParameters skillParamsOld = SkillCode.GetSkillParams(skillCode, skillLevel);
		SkillParameters skillParamsNew = SkillCode.GetSkillParams(skillCode, skillLevel + 1);
		
		AssemblyCSharp.Game.SkillBase currentSkill = SkillCode.Decode(skillCode, skillLevel);
		
		bool currentlyOwned = false;
		
		skillName.Text = skillParamsOld.Name;
		skillName.forceRedraw();
		if (skillDesc.transform.localPosition != otherDescPosition) {
			skillDesc.transform.localPosition = otherDescPosition; 
		}
		skillDesc.Text = skillParamsOld.Description;
		skillDesc.forceRedraw();
		
		mySkillCode = skillCode;
		mySkillLevel = skillLevel;
		
		if (currentSkill.Level < skillParamsNew.MaximumLevel) {
			skillPrice.Text = "Price:" + skillParamsNew.LevelPrice.ToString();
		}
		else if (currentSkill.SkillCharge != -1) {
			skillPrice.Text = "Price:" + skillParamsOld.LevelPrice.ToString();
		}
		else {
			skillPrice.Text = string.Empty;
		}
		
		skillPrice.forceRedraw();
			
		
		// Stars are shown only for skills without a charge (SkillCharge below 0). The skill counts
		// as owned if the snail has a stored row for this code, showing its level filled out of
		// the maximum; otherwise none are filled.
		if (SkillCode.Decode(mySkillCode, mySkillLevel).SkillCharge < 0) {
			if (Skills.loadAllSnailSkills(MenuPlayer.getMenuPlayerInstance().CurrentSnail.Name).Where<Skills>( s => s.SkillCode == skillCode).Count<Skills>() >= 1) {
				stars.setStars(currentSkill.Level, skillParamsOld.MaximumLevel);
				currentlyOwned = true;
			}
			else {
				stars.setStars(0, skillParamsOld.MaximumLevel);
				currentlyOwned = false;
			}
		
		
		}
		else {
			stars.setStarsInactive();
		}
		
		chargeX3.gameObject.active = false;

		// && binds before ||, so the button shows whenever the skill is below its maximum or has a
		// charge, or when it was hidden and the code is negative. Owned skills without a charge
		// get the upgrade images and all others the buy images. The x3 charge marker appears only
		// for charge skills.
		if (updateButton.gameObject.active == false && mySkillCode < 0 || (currentSkill.Level < skillParamsNew.MaximumLevel || SkillCode.Decode(mySkillCode, mySkillLevel).SkillCharge >= 0)) {
			updateButton.gameObject.active = true;
			bool isCharge = !(currentSkill.SkillCharge == -1);
			if (currentlyOwned) {
				if (isCharge) {
					updateButton.normalImage = buttonAtlas.buyInactive;
					updateButton.clickedImage = buttonAtlas.buyActive;
				}
				else {
					updateButton.normalImage = buttonAtlas.upgradeInactive;
					updateButton.clickedImage = buttonAtlas.upgradeActive;
				}
			}
			else {
				updateButton.normalImage = buttonAtlas.buyInactive;
				updateButton.clickedImage = buttonAtlas.buyActive;
			}
			updateButton.ButtonState = ButtonState.Enabled;
			chargeX3.gameObject.active = isCharge;
		}
		else {
			updateButton.gameObject.active = false;
		}
	}
	
	/// <summary>
	/// Moves the description back to its initial position; setSkillDesc uses the other position.
	/// </summary>
	public void setDescriptionInitial(string desc) {
		skillDesc.transform.localPosition = initialDescPosition;
		skillDesc.Text = desc;
		stars.setStarsInactive();
		skillName.Text = string.Empty;
		skillPrice.Text = string.Empty;
		mySkillCode = -1;
		mySkillLevel = -1;
		updateButton.gameObject.active = false;
	}
	
	
	
	[System.Serializable]
	public class UpgradeButtonAtlas {
		public UVUtils.AtlasImagePosition upgradeInactive;
		public UVUtils.AtlasImagePosition upgradeActive;
		public UVUtils.AtlasImagePosition buyInactive;
		public UVUtils.AtlasImagePosition buyActive;
	}
}
