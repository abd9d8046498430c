/*
 * Holds the master, music and effects volumes in one lazily created instance. It reads them once
 * from a single comma-separated preference string and pushes each value into AudioClipRepository.
 * Every getter and setter calls load first, so stored values are read before any value is returned
 * or replaced, and a setter's value is not overwritten by a later first load. Setters mark the
 * values unsaved and apply the new level at once, and save writes all three together through
 * formatVolume.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace AssemblyCSharp.DBObj
{
	public class OtherOptions
	{
		private const string VOLUME_PREF_KEY = "MusicVolume";
		
		private static OtherOptions singleton_instance = null;
		private bool isSaved = false;
		private bool isLoaded = false;
		
		/// <summary>
		/// Defaults used when nothing valid is stored.
		/// </summary>
		private float masterVolume = 1f;
		private float musicVolume = 1f;
		private float effectsVolume = 1f;

		private OtherOptions ()
		{
		}
		
		public float MasterVolume {
			get {
				this.load ();
				return this.masterVolume;
			}
			set {
				this.load ();
				// Out-of-range input is clamped, e.g. 1.4 becomes 1 and -0.2 becomes 0.
				this.masterVolume = Mathf.Clamp (value, 0f, 1f);
				this.isSaved = false;
				
				AudioClipRepository.getInstance ().setMasterVolume (this.masterVolume);
			}
		}
		
		public float MusicVolume {
			get {
				this.load ();
				return this.musicVolume;
			}
			set {
				this.load ();
				this.musicVolume = value;
				this.isSaved = false;
				
				AudioClipRepository.getInstance ().setMusicVolume (this.musicVolume);
			}
		}
		
		public float EffectsVolume {
			get {
				this.load ();
				return this.effectsVolume;
			}
			set {
				this.load ();
				this.effectsVolume = Mathf.Clamp (value, 0f, 1f);
				this.isSaved = false;
				
				AudioClipRepository.getInstance ().setEffectsVolume (this.effectsVolume);
			}
		}
		
		// saves the internal values to the PlayerPrefs
		// (UnityEngine.PlayerPrefs)
		public void save ()
		{
			if (this.isSaved)
				return;
			
			// All three volumes are written as one string, never a single field.
			DbUtils.SetDbString (VOLUME_PREF_KEY, this.formatVolume ());
		}
		
		public static OtherOptions getInstance ()
		{
			
			if (singleton_instance == null)
				singleton_instance = new OtherOptions ();

			return singleton_instance;
		}
		
		// loads the values from the PlayerPrefs but
		// does not overwrite the already initialized values,
		// except there are any saved values
		public void load ()
		{
			if (this.isLoaded)
				return;
			
			String loadedVolume = DbUtils.GetDbString (VOLUME_PREF_KEY);
			// An empty stored string splits to one empty part, so the first float.Parse throws
			// FormatException and the defaults stay.
			String[] loadedVolumeSplit = loadedVolume.Split (',');

			try {
				// Values are assigned in order, so if a later part fails to parse, the earlier
				// ones keep their parsed values.
				masterVolume = float.Parse (loadedVolumeSplit [0], CultureInfo.InvariantCulture);
				musicVolume = float.Parse (loadedVolumeSplit [1], CultureInfo.InvariantCulture);
				effectsVolume = float.Parse (loadedVolumeSplit [2], CultureInfo.InvariantCulture);
				
			} catch (FormatException) {
				// This means one or some of the float.Parse() calls
				// were not able to convert the string into floats.
				
				UnityEngine.Debug.Log ("Failed loading saved volume values. Using defaults.");
				
			}
			
			// Set whether or not parsing succeeded, so a failed load is not retried.
			this.isLoaded = true;
			
			AudioClipRepository clipRepo = AudioClipRepository.getInstance ();
			clipRepo.setMasterVolume (masterVolume);
			clipRepo.setMusicVolume (musicVolume);
			clipRepo.setEffectsVolume (effectsVolume);
		}
		
		private String formatVolume ()
		{
			// Three decimals with invariant culture, e.g. 1, 0.5 and 0.25 give
			// "1.000,0.500,0.250", which load parses back with the same culture.
			return string.Format (CultureInfo.InvariantCulture, "{0:F3},{1:F3},{2:F3}", masterVolume, musicVolume, effectsVolume);
		}
	}
}
