/*
 * Holds a mutable set of options as plain get/set properties over private fields: three flags, an
 * auto-send timeout, five code strings, and several named strings with two integer ports. The
 * constructor fills each string default from StringTable by numeric id and sets both ports to
 * 1050. The flags and the timeout keep the language defaults of false and 0 until set. No setter
 * checks its value.
 */
using Localization;

namespace MelvoNix.Settings
{
	public class SettingValues
	{
		private bool windowToTop;

		private bool pushUnWork;

		private bool autoSend;

		/// <summary>
		/// Starts at 0 because the constructor never sets it, and the setter stores any int,
		/// negative values included.
		/// </summary>
		private int autoSendTimeout;

		private string codeHandAlarm;

		private string codeHandAlarmButton;

		private string codeHandAlarmFire;

		private string codeEventReceive;

		private string codeEventCancle;

		private string kobra8Server;

		private string kobra8Pud;

		private string surgardMain;

		/// <summary>
		/// No range check is made, so a port outside 0–65535 is stored as given.
		/// </summary>
		private int surgardMainPort;

		private string surgardDouble;

		private int surgardDoublePort;

		public bool WindowToTop
		{
			get
			{
				return windowToTop;
			}
			set
			{
				windowToTop = value;
			}
		}

		public bool PushUnWork
		{
			get
			{
				return pushUnWork;
			}
			set
			{
				pushUnWork = value;
			}
		}

		public bool AutoSend
		{
			get
			{
				return autoSend;
			}
			set
			{
				autoSend = value;
			}
		}

		public int AutoSendTimeout
		{
			get
			{
				return autoSendTimeout;
			}
			set
			{
				autoSendTimeout = value;
			}
		}

		public string CodeHandAlarm
		{
			get
			{
				return codeHandAlarm;
			}
			set
			{
				codeHandAlarm = value;
			}
		}

		public string CodeHandAlarmButton
		{
			get
			{
				return codeHandAlarmButton;
			}
			set
			{
				codeHandAlarmButton = value;
			}
		}

		public string CodeHandAlarmFire
		{
			get
			{
				return codeHandAlarmFire;
			}
			set
			{
				codeHandAlarmFire = value;
			}
		}

		public string CodeEventReceive
		{
			get
			{
				return codeEventReceive;
			}
			set
			{
				codeEventReceive = value;
			}
		}

		public string CodeEventCancle
		{
			get
			{
				return codeEventCancle;
			}
			set
			{
				codeEventCancle = value;
			}
		}

		public string Kobra8Server
		{
			get
			{
				return kobra8Server;
			}
			set
			{
				kobra8Server = value;
			}
		}

		public string Kobra8Pud
		{
			get
			{
				return kobra8Pud;
			}
			set
			{
				kobra8Pud = value;
			}
		}

		public string SurgardMain
		{
			get
			{
				return surgardMain;
			}
			set
			{
				surgardMain = value;
			}
		}

		public int SurgardMainPort
		{
			get
			{
				return surgardMainPort;
			}
			set
			{
				surgardMainPort = value;
			}
		}

		public string SurgardDouble
		{
			get
			{
				return surgardDouble;
			}
			set
			{
				surgardDouble = value;
			}
		}

		public int SurgardDoublePort
		{
			get
			{
				return surgardDoublePort;
			}
			set
			{
				surgardDoublePort = value;
			}
		}

		public SettingValues()
		{
			// Each default is the object StringTable returns for that id, cast to string. The cast
			// throws if the object is not a string, while null passes through and leaves the field
			// null.
			codeHandAlarm = (string)StringTable.GetString(4778);
			codeHandAlarmButton = (string)StringTable.GetString(4802);
			codeHandAlarmFire = (string)StringTable.GetString(4790);
			codeEventReceive = (string)StringTable.GetString(10242);
			codeEventCancle = (string)StringTable.GetString(10254);
			kobra8Server = (string)StringTable.GetString(10266);
			kobra8Pud = (string)StringTable.GetString(10288);
			// Reuses id 10266 from kobra8Server, so both fields start equal. Setting either
			// property later replaces only its own field.
			surgardMain = (string)StringTable.GetString(10266);
			// Both ports get 1050 separately, so changing one leaves the other unchanged.
			surgardMainPort = 1050;
			surgardDouble = (string)StringTable.GetString(10302);
			surgardDoublePort = 1050;
		}
	}
}
