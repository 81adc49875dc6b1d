using System.Reflection;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SolriRo.Tests
{
	/// <summary>What the program's start sets up before any window opens, and access to a form's parts.</summary>
	static class TestSetup
	{
		public static void Registry()
		{
			if (Program.ModuleKey == null)
				Program.ModuleKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\SolriRo.Tests");
		}

		static Module_Main main;

		/// <summary>The program's one main window, shown, shared by every test: its pages stay joined to the hub as in the program.</summary>
		public static Module_Main Main()
		{
			Registry();
			if (main == null)
			{
				main = new Module_Main();
				main.Show();
			}
			return main;
		}

		/// <summary>A page the main window keeps, as its label opens it.</summary>
		public static T Page<T>(string label) where T : PropertyForm
		{
			return (T)Field<IndicatorLabel>(Main(), label).ClickForm;
		}

		public static T Field<T>(object owner, string name)
		{
			for (System.Type t = owner.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (f != null)
					return (T)f.GetValue(owner);
			}
			throw new MissingFieldException(name);
		}

		public static object Call(object owner, string name, params object[] args)
		{
			for (System.Type t = owner.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (m != null)
					return m.Invoke(owner, args);
			}
			throw new System.MissingMethodException(name);
		}
	}

	class MissingFieldException : System.Exception
	{
		public MissingFieldException(string name) : base(name) { }
	}
}
