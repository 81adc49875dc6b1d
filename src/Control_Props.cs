/*
 * Derives a PropertyForm whose static Drive_Props and Switchboard_Props lists are shared by all
 * instances across the process.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Management;

namespace SolriRo
{
	public class Control_Props : PropertyForm
	{
		public Control_Props()
		{

		}

		public static List<Drive_Props> drivers = new List<Drive_Props>();
		public static List<Switchboard_Props> switchboards = new List<Switchboard_Props>();
	}
}
