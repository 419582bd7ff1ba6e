/*
 * Color preset holding a list of Unity colors, which stays null until it is assigned.
 */
using System.Collections.Generic;
using UnityEngine;

namespace imColorPicker
{
	public class IMColorPreset
	{
		public List<Color> colors;
	}
}
