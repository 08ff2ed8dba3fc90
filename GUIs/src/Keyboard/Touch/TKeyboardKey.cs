using System.Windows.Forms;

namespace GUIs.Keyboard.Touch {
	/// <summary>
	/// Button holding the four characters a key can send; which one is sent is chosen by the
	/// keyboard from its modifier state.
	/// </summary>
	public class TKeyboardKey:Button {
		#region Proprieta
		/// <summary>
		/// Tasto senza nessun modificatore.
		/// </summary>
		private string _TextKey = default(string);
		public string TextKey {
			get { return _TextKey; }
			set { _TextKey = value; }
		}


		/// <summary>
		/// Tasto con shift premuto.
		/// </summary>
		private string _TextKeyS = default(string);
		public string TextKeyS {
			get { return _TextKeyS; }
			set { _TextKeyS = value; }
		}


		/// <summary>
		/// Tasto con alt premuto.
		/// </summary>
		private string _TextKeyA = default(string);
		public string TextKeyA {
			get { return _TextKeyA; }
			set { _TextKeyA = value; }
		}


		/// <summary>
		/// Tasto con alt e shift premuto.
		/// </summary>
		private string _TextKeySA = default(string);
		/// <summary>
		/// Sent when Alt is on together with Shift or Caps Lock.
		/// </summary>
		public string TextKeySA {
			get { return _TextKeySA; }
			set { _TextKeySA = value; }
		}


		/// <summary>
		/// Il tasto e' CapsLock (solo graficamente).
		/// </summary>
		private bool _IsCapslook = default(bool);
		/// <summary>
		/// Marks this as the Caps Lock key: its clicks produce no character event, and it is the
		/// key recolored green when Caps Lock is active.
		/// </summary>
		public bool IsCapslook {
			get { return _IsCapslook; }
			set { _IsCapslook = value; }
		}


		/// <summary>
		/// Il tasto e' SHIFT (solo graficamente).<br/>
		/// </summary>
		private bool _IsShift = default(bool);
		public bool IsShift {
			get { return _IsShift; }
			set { _IsShift = value; }
		}


		/// <summary>
		/// Il tasto e' ALT (solo graficamente).<br/>
		/// </summary>
		private bool _IsAlt = default(bool);
		public bool IsAlt {
			get { return _IsAlt; }
			set { _IsAlt = value; }
		}
		#endregion
	}

}
