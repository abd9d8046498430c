/*
 * Makes the player's snail bigger and blends its parts toward a shared hulk material while the
 * skill is on the snail. On expiry it shrinks the snail back and starts a backward blend, but
 * base.skillExpired runs only when SetSnailPartsScript reports that the backward blend has
 * finished.
 */
using UnityEngine;

using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;

namespace AssemblyCSharp
{
	public class HulkView : SkillViewBase
	{
		public const float SIZE_INCREASE = 1.4f;
		
		/// <summary>
		/// Loaded once for all instances by the static constructor; Resources.Load followed by "as
		/// Material" leaves this null if the asset is missing or is not a Material.
		/// </summary>
		private static Material hulkMaterial;
		
		static HulkView()
		{
			hulkMaterial = Resources.Load("Materials/HulkMaterial") as Material;
		}

		public HulkView()
		{}

		public override void refreshView(float positionOnField, SkillState state)
		{
			if (state == SkillState.ONSNAIL)
			{
				SetSnailPartsScript ssp = playerView.GetComponent<SetSnailPartsScript>();
				ssp.CustomMaterial = hulkMaterial;
				ssp.UseCustomMaterial = true;
				ssp.UseMaterialBlend = true;
				ssp.BlendDirection = BlendDirection.FORWARD;
				ssp.resetBlendTimer();

				// set ScaleFactor
				playerView.transform.localScale = new Vector3(playerView.transform.localScale.x * SIZE_INCREASE, playerView.transform.localScale.y * SIZE_INCREASE, playerView.transform.localScale.z * SIZE_INCREASE);
				playerView.IsHulkActive = true;
	
				// Hulk sound effect
				AudioClipRepository audioClipRepository = AudioClipRepository.getInstance();
				audioClipRepository.playAudioSource(audioClipRepository.skill_hulk, false, AudioType.EFFECTS);
			}
		}
		
		protected override void skillExpired(SkillBase sender)
		{
			SetSnailPartsScript ssp = playerView.GetComponent<SetSnailPartsScript>();
			ssp.BlendDirection = BlendDirection.BACKWARD;
			// Cleanup is deferred to blendFinished, which turns off the custom material and then
			// runs the base expiry.
			ssp.BackwardsMaterialBlendFinished += new SetSnailPartsScript.basicSetSnailPartsDelegate(blendFinished);

			playerView.transform.localScale = new Vector3(playerView.transform.localScale.x / SIZE_INCREASE, playerView.transform.localScale.y / SIZE_INCREASE, playerView.transform.localScale.z / SIZE_INCREASE);
			playerView.IsHulkActive = false;
		}
		
		private void blendFinished(SetSnailPartsScript ssp)
		{
			// Unsubscribing with a new delegate works because delegates compare equal by target
			// and method; this also keeps the handler from firing on later blends.
			ssp.BackwardsMaterialBlendFinished -= new SetSnailPartsScript.basicSetSnailPartsDelegate(blendFinished);
			ssp.UseCustomMaterial = false;
			ssp.UseMaterialBlend = false;
			
			base.skillExpired(null);
		}
	}
}
