/*
 * Asset holding the option entries for an options panel. Each entry gives slider bounds, step,
 * clamp range and format, or a text localisation key.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "OptionsMenuPanelInformation.asset", menuName = "Options Menu Information")]
public class OptionsMenuPanelInformation : ScriptableObject
{
	[SerializeField]
	private List<OptionEntry> _columnSettings;

	public List<OptionEntry> ColumnSettings => _columnSettings;

	[System.Serializable]
	public class OptionEntry
	{
		public OptionMenuSetting SettingType;

		public float SliderMinimum;

		public float SliderMaximum;

		public float StepSize;

		public float SliderClampMinimum;

		public float SliderClampMaximum;

		public string SliderValueFormatString;

		public string TextLocalisationKey;

		/// <summary>
		/// The two flags are exact opposites: DisplayMode is the only text-based setting, and every
		/// other SettingType counts as a slider.
		/// </summary>
		public bool IsMenuSettingSliderBased => SettingType != OptionMenuSetting.DisplayMode;

		public bool IsMenuSettingTextBased => SettingType == OptionMenuSetting.DisplayMode;
	}
}
