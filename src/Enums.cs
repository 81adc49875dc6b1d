namespace SolriRo
{
	/// <summary>State of a power, emergency, output or contact report (On is 0: a turnout's active output and a block entry test for 0).</summary>
	public enum OnOff { On, Off }

	/// <summary>Position of a turnout.</summary>
	public enum ThrownClosed { Closed, Thrown }

	/// <summary>What a turnout button shows.</summary>
	public enum Modes { Turnouts, AspectNumber, Images }

	/// <summary>Driving direction of a loco (0 forward, 1 reverse on the wire).</summary>
	public enum Direction { Forward, Reverse }

	/// <summary>Kind of accessory decoder behind a turnout address.</summary>
	public enum Decoders { Signal, Switch }

	/// <summary>Flags of the Windows menu calls used by SystemMenu.</summary>
	[System.Flags]
	public enum ItemFlags { mfUnchecked = 0x0, mfByPosition = 0x400, mfSeparator = 0x800 }

	/// <summary>Notifications a task dialog sends to its callback.</summary>
	public enum VistaTaskDialogNotification
	{
		Created = 0, Navigated = 1, ButtonClicked = 2, HyperlinkClicked = 3, Timer = 4, Destroyed = 5,
		RadioButtonClicked = 6, DialogConstructed = 7, VerificationClicked = 8, Help = 9, ExpandoButtonClicked = 10
	}
}
