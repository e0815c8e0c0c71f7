/*
 * Holds one device's settings as a string-to-string map and puts typed accessors over it.
 * DeviceName is a plain property. Every other standard property and every Get/Set helper reads and
 * writes the same m_MachineSettings dictionary. Setters store text, and SetString trims it first.
 * Getters parse the text back and fall back to a caller default when it is missing, unparsable or
 * out of range. A Get helper that reads a missing key writes the default into the map, so the
 * first read fixes the stored value. Notes are escaped on write and unescaped on read, and Clone
 * copies every entry in stored form onto a new instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Garvavia.EmailService.Plugins.Configurations {
	public class DeviceConfiguration : ICloneable {
		/// <summary>
		/// Folder and extension from which LogPath builds its default when no LogPath entry exists
		/// yet.
		/// </summary>
		private const string GarvaviaStandardLogPath = @"C:\Northwind Labs\Email Service\Logs\";
		private const string GarvaviaStandardLogExtension = ".log";

		/// <summary>
		/// Kept outside the settings dictionary, so it never appears in Keys, the copy constructor
		/// does not copy it, and Clone copies it only through its initializer.
		/// </summary>
		public string DeviceName { get; set; }
		/// <summary>
		/// Backing store for all stored settings; keys use the default ordinal, case-sensitive
		/// comparison, so "Protocol" and "protocol" would be separate entries.
		/// </summary>
		private readonly Dictionary<string, string> m_MachineSettings = new();

		/// <summary>
		/// copy constructor
		/// </summary>
		public DeviceConfiguration(DeviceConfiguration config) {
			// Copies entries through the source's Keys snapshot and indexer; the default
			// constructor does not run here, so only the source's keys exist and DeviceName starts
			// empty.
			foreach (var item in config.Keys)
				m_MachineSettings.Add(item, config[item]);
			DeviceName = string.Empty;
		}

		/// <summary>
		/// Default constructor
		/// </summary>
		public DeviceConfiguration() {
			DeviceName = string.Empty;
			// Assigning through the property setters creates their entries, so a new instance
			// starts with Protocol, ProtocolDllPath, ProtocolVersion, Disabled ("False") and Notes
			// keys already present.
			Protocol = string.Empty;
			ProtocolDllPath = string.Empty;
			ProtocolVersion = string.Empty;
			Disabled = false;
			Notes = string.Empty;
		}

		/// <summary>
		/// Gets or sets a setting; a missing key reads as an empty string.
		/// </summary>
		public string this[string key] {
			get {
				// Unlike GetString, a missing key is only reported as empty here and nothing is
				// stored.
				if (!m_MachineSettings.ContainsKey(key))
					return string.Empty;
				return m_MachineSettings[key];
			}
			set {
				// Adds or overwrites the raw value without trimming; trimming happens only when a
				// write goes through SetString.
				if (!m_MachineSettings.ContainsKey(key))
					m_MachineSettings.Add(key, value);
				else
					m_MachineSettings[key] = value;
			}
		}

		#region Standard Keys
		/// <summary>
		/// Names under which the standard properties live in the same dictionary as custom
		/// settings, so a custom key with one of these names reads and writes that property's
		/// value.
		/// </summary>
		private static class StandardKeys {
			public const string ProtocolKey = "Protocol";
			public const string ProtocolDllPathKey = "ProtocolDllPath";
			public const string ProtocolVersionKey = "ProtocolVersion";
			public const string DisabledKey = "Disabled";
			public const string LogPathKey = "LogPath";
			public const string NotesKey = "Notes";
		} 
		#endregion

		/// <summary>
		/// Gets and sets the Protocol.
		/// </summary>
		public string Protocol {
			get { return GetString(StandardKeys.ProtocolKey, string.Empty); }
			set { SetString(StandardKeys.ProtocolKey, value); }
		}

		public string ProtocolVersion {
			get { return GetString(StandardKeys.ProtocolVersionKey, string.Empty); }
			// The value is trimmed here and again by SetString; a null value throws at Trim.
			set { SetString(StandardKeys.ProtocolVersionKey, value.Trim()); }
		}

		public string ProtocolDllPath {
			get { return GetString(StandardKeys.ProtocolDllPathKey, string.Empty); }
			set { SetString(StandardKeys.ProtocolDllPathKey, value); }
		}

		public string LogPath {
			// The default is computed from DeviceName at the first read and then stored, so
			// renaming the device afterwards leaves LogPath unchanged; DeviceName "Pump1" gives
			// the standard folder followed by "Pump1.log".
			get { return GetString(StandardKeys.LogPathKey, GarvaviaStandardLogPath + DeviceName + GarvaviaStandardLogExtension); }
			set { SetString(StandardKeys.LogPathKey, value); }
		}

		public string Notes {
			get {
				// The entry is kept in escaped form; Decode turns it back into the text that was
				// given to the setter.
				var notes = GetString(StandardKeys.NotesKey, string.Empty);
				return Decode(notes);
			}
			set {
				// Escaping runs before SetString trims, so line breaks at the ends survive as
				// escape sequences while spaces at the ends are removed.
				SetString(StandardKeys.NotesKey, Encode(value));
			}
		}

		/// <summary>
		/// Flag for enabling and disabling the machine
		/// </summary>
		public bool Disabled {
			// Stored as bool.ToString text ("True" or "False"); bool.TryParse reads it back
			// case-insensitively.
			get { return GetBool(StandardKeys.DisabledKey, false); }
			set { SetBool(StandardKeys.DisabledKey, value); }
		}

		/// <summary>
		/// Returns the list of currently assigned keys
		/// </summary>
		public List<string> Keys {
			// Builds a fresh list on each call, so changing the returned list does not add or
			// remove settings.
			get {
				var list = new List<string>();
				foreach (var key in m_MachineSettings.Keys) {
					list.Add(key);
				}
				return list;
			}
		}

		private string Decode(string entry) {
			// Reverses Encode's replacements; the stored text "a\eqb\newl" becomes "a=b" followed
			// by a line feed.
			return entry
				.Replace(@"\ret", "\r")
				.Replace(@"\newl", "\n")
				.Replace(@"\eq", "=")
				.Replace(@"\qou", "\"")
				.Replace(@"\lbrace", "[")
				.Replace(@"\rbrace", "]");
		}

		private string Encode(string entry) {
			// Replaces carriage return, line feed, equals sign, double quote and square brackets
			// with backslash sequences, so none of those characters is stored; "x=[1]" becomes
			// "x\eq\lbrace1\rbrace".
			return entry
				.Replace("\r", @"\ret")
				.Replace("\n", @"\newl")
				.Replace("=", @"\eq")
				.Replace("\"", @"\qou")
				.Replace("[", @"\lbrace")
				.Replace("]", @"\rbrace");
		}

		#region Special Accessors

		public void SetInt(string key, int value) {
			// Formats with the invariant culture, the same way GetInt writes its default text.
			this[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Returns defaultValue when the text does not parse as an int or lies outside
		/// minimum..maximum, and leaves the stored text as it is; stored "150" with range 0..100
		/// and default 10 returns 10, and the entry stays "150".
		/// </summary>
		public int GetInt(string key, int defaultValue, int minimum = int.MinValue, int maximum = int.MaxValue) {
			if (!m_MachineSettings.ContainsKey(key)) {
				Keys.Add(key);
				this[key] = defaultValue.ToString(CultureInfo.InvariantCulture);
			}

			if (!int.TryParse(this[key], out var returnValue)) return defaultValue;
			
			// value did not fall within a range
			return returnValue > maximum || returnValue < minimum ? defaultValue : returnValue;
		}

		/// <summary>
		/// Sets a uint value
		/// </summary>
		public void SetUInt(string key, uint value) {
			this[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Gets a uint value.
		/// </summary>
		public uint GetUInt(string key, uint defaultValue, uint minimum = 0, uint maximum = uint.MaxValue) {
			if(!m_MachineSettings.ContainsKey(key)) {
				Keys.Add(key);
				this[key] = defaultValue.ToString(CultureInfo.InvariantCulture);
			}

			// Negative text such as "-5" fails uint parsing and yields defaultValue.
			if(!uint.TryParse(this[key], out var returnValue)) return defaultValue;

			return returnValue > maximum || returnValue < minimum ? defaultValue : returnValue;
		}

		/// <summary>
		/// Sets ushort value
		/// </summary>
		public void SetUShort(string key, ushort value) {
			this[key] = value.ToString();
		}

		/// <summary>
		/// Gets a ushort value.
		/// </summary>
		public ushort GetUShort(string key, ushort defaultValue, ushort minimum = 0, ushort maximum = ushort.MaxValue) {
			if (!m_MachineSettings.ContainsKey(key)) {
				Keys.Add(key);
				this[key] = defaultValue.ToString();
			}

			// Text above 65535 fails ushort parsing and yields defaultValue rather than a
			// truncated number.
			if (!ushort.TryParse(this[key], out var returnValue)) return defaultValue;
			return returnValue > maximum || returnValue < minimum ? defaultValue : returnValue;
		}

		/// <summary>
		/// Gets a short.
		/// </summary>
		public short GetShort(string key, short defaultValue, short minimum = short.MinValue, short maximum = short.MaxValue) {
			if (!m_MachineSettings.ContainsKey(key)) {
				Keys.Add(key);
				this[key] = defaultValue.ToString(CultureInfo.InvariantCulture);
			}
			
			// Text outside -32768..32767 fails short parsing; parsed values outside
			// minimum..maximum also return defaultValue.
			if (!short.TryParse(this[key], out var returnValue)) return defaultValue;
			return returnValue > maximum || returnValue < minimum ? defaultValue : returnValue;
		}

		/// <summary>
		/// Sets a value.
		/// </summary>
		public void SetShort(string key, short value) {
			this[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Sets a bool
		/// </summary>
		public void SetBool(string key, bool value) {
			this[key] = value.ToString();
		}

		/// <summary>
		/// Gets a bool
		/// </summary>
		public bool GetBool(string key, bool defaultvalue) {
			if (!m_MachineSettings.ContainsKey(key)) {
				Keys.Add(key);
				this[key] = defaultvalue.ToString();
			}

			// A missing key returns defaultvalue after storing it; stored text other than true or
			// false (in any letter case) also returns defaultvalue.
			return bool.TryParse(this[key], out var returnvalue) ? returnvalue : defaultvalue;
		}

		/// <summary>
		/// Sets a string
		/// </summary>
		public void SetString(string key, string value) {
			// Trims whitespace at both ends before storing, so every standard property and typed
			// setter that writes through here stores trimmed text.
			this[key] = value.Trim();
		}

		/// <summary>
		/// Gets a string.
		/// </summary>
		public string GetString(string key, string defaultvalue) {
			// Stores the default on the first read, so later reads return that stored text even
			// when a different default is passed.
			if (!m_MachineSettings.ContainsKey(key)) {
				Keys.Add(key);
				this[key] = defaultvalue;
			}

			return this[key];
		}
		#region byte bit options
		public string GetBitTextForByte(string key, string defaultValue) {
			// Lower-cases the stored text and removes "bit" and "b", then maps digit or word forms
			// 0..7 to "Bit N"; "BIT 3" becomes "3" and returns "Bit 3". Other text returns
			// defaultValue, while a missing key is stored as "Bit 0".
			var rtnVal = GetString(key, "Bit 0");
			#region trim string down
			rtnVal = rtnVal.ToLower();
			rtnVal = rtnVal.Replace("bit", string.Empty);
			rtnVal = rtnVal.Replace("b", string.Empty);
			rtnVal = rtnVal.Trim();
			#endregion
			switch(rtnVal) {
				case "zero":
				case "0":
					return "Bit 0";

				case "one":
				case "1":
					return "Bit 1";

				case "two":
				case "2":
					return "Bit 2";

				case "three":
				case "3":
					return "Bit 3";

				case "four":
				case "4":
					return "Bit 4";

				case "five":
				case "5":
					return "Bit 5";

				case "six":
				case "6":
					return "Bit 6";

				case "seven":
				case "7":
					return "Bit 7";

				default:
					return defaultValue;
			}
		}

		public byte GetBitIndexForByte(string key, byte defaultBitIndex = 0) {

			// Clamps the default to 0..7 before it is used both as the stored text and as the
			// fallback.
			if (defaultBitIndex > 7) defaultBitIndex = 7;

			var rtnVal = GetString(key, $"Bit {defaultBitIndex}");
			#region strip string
			rtnVal = rtnVal.ToLower();
			rtnVal = rtnVal.Replace("bit", string.Empty);
			rtnVal = rtnVal.Replace("b", string.Empty);
			rtnVal = rtnVal.Trim();
			#endregion

			// Digits are tried first, so "Bit 5" strips to "5" and returns 5. "9" parses but fails
			// the range check, falls through to the word switch, and returns defaultBitIndex.
			if (byte.TryParse(rtnVal, out var retVal) && retVal >= 0 && retVal < 8) {
				return retVal;
			}

			switch (rtnVal) {
				case "zero":
					retVal = 0;
					break;
				case "one":
					retVal = 1;
					break;
				case "two":
					retVal = 2;
					break;
				case "three":
					retVal = 3;
					break;
				case "four":
					retVal = 4;
					break;
				case "five":
					retVal = 5;
					break;
				case "six":
					retVal = 6;
					break;
				case "seven":
					retVal = 7;
					break;
				default:
					return defaultBitIndex;
			}
			return retVal;
		}

		/// <summary>
		/// Gets the bit index for a word; unrecognized text gives bit 0.
		/// </summary>
		public ushort GetBitIndexForWord(string key) {
			// Uses the same normalizing as the byte form but covers 0..15; unrecognized text
			// returns 0 without changing the stored entry.
			var rtnVal = GetString(key, "Bit 0");
			#region trim string down
			rtnVal = rtnVal.ToLower();
			rtnVal = rtnVal.Replace("bit", string.Empty);
			rtnVal = rtnVal.Replace("b", string.Empty);
			rtnVal = rtnVal.Trim();
			#endregion
			switch (rtnVal) {
				case "zero":
				case "0":
					return 0;

				case "one":
				case "1":
					return 1;

				case "two":
				case "2":
					return 2;

				case "three":
				case "3":
					return 3;

				case "four":
				case "4":
					return 4;

				case "five":
				case "5":
					return 5;

				case "six":
				case "6":
					return 6;

				case "seven":
				case "7":
					return 7;

				case "eight":
				case "8":
					return 8;

				case "nine":
				case "9":
					return 9;

				case "ten":
				case "10":
					return 10;

				case "eleven":
				case "11":
					return 11;

				case "twelve":
				case "12":
					return 12;

				case "thirteen":
				case "13":
					return 13;

				case "fourteen":
				case "14":
					return 14;

				case "fifteen":
				case "15":
					return 15;

				default:
					return 0;
			}
		}

		public void SetBitTextForByte(string key, string value) {
			#region strip string
			// Only "bit" is stripped before matching; recognized forms are stored as canonical
			// "Bit N" and anything else as "Bit 0", so "Bit 5" becomes "5" and is stored as "Bit
			// 5".
			value = value.ToLower();
			value = value.Replace("bit", string.Empty);
			value = value.Trim();
			#endregion
			switch (value) {
				case "zero":
				case "0":
					SetString(key, "Bit 0");
					break;

				case "one":
				case "1":
					SetString(key, "Bit 1");
					break;

				case "two":
				case "2":
					SetString(key, "Bit 2");
					break;

				case "three":
				case "3":
					SetString(key, "Bit 3");
					break;

				case "four":
				case "4":
					SetString(key, "Bit 4");
					break;

				case "five":
				case "5":
					SetString(key, "Bit 5");
					break;

				case "six":
				case "6":
					SetString(key, "Bit 6");
					break;

				case "seven":
				case "7":
					SetString(key, "Bit 7");
					break;

				default:
					SetString(key, "Bit 0");
					break;
			}
		}

		/// <summary>
		/// Gets the bit text for a word as a string.
		/// </summary>
		public string GetBitTextForWord(string key, string defaultValue) {
			// Maps digit or word forms 0..15 to "Bit N" text, so "twelve" returns "Bit 12"; other
			// text returns defaultValue.
			var retVal = GetString(key, "Bit 0");
			#region strip string
			retVal = retVal.ToLower();
			retVal = retVal.Replace("bit", string.Empty);
			retVal = retVal.Replace("b", string.Empty);
			retVal = retVal.Trim();
			#endregion
			switch (retVal) {
				case "zero":
				case "0":
					return "Bit 0";

				case "one":
				case "1":
					return "Bit 1";

				case "two":
				case "2":
					return "Bit 2";

				case "three":
				case "3":
					return "Bit 3";

				case "four":
				case "4":
					return "Bit 4";

				case "five":
				case "5":
					return "Bit 5";

				case "six":
				case "6":
					return "Bit 6";

				case "seven":
				case "7":
					return "Bit 7";

				case "eight":
				case "8":
					return "Bit 8";

				case "nine":
				case "9":
					return "Bit 9";

				case "ten":
				case "10":
					return "Bit 10";

				case "eleven":
				case "11":
					return "Bit 11";

				case "twelve":
				case "12":
					return "Bit 12";

				case "thirteen":
				case "13":
					return "Bit 13";

				case "fourteen":
				case "14":
					return "Bit 14";

				case "fifteen":
				case "15":
					return "Bit 15";

				default:
					return defaultValue;
			}
		}

		public void SetBitTextForWord(string key, string value) {
			#region strip string
			// Same normalizing and storing as SetBitTextForByte, extended to 0..15.
			value = value.ToLower();
			value = value.Replace("bit", string.Empty);
			value = value.Trim();
			#endregion
			switch (value) {
				case "zero":
				case "0":
					SetString(key, "Bit 0");
					break;

				case "one":
				case "1":
					SetString(key, "Bit 1");
					break;

				case "two":
				case "2":
					SetString(key, "Bit 2");
					break;

				case "three":
				case "3":
					SetString(key, "Bit 3");
					break;

				case "four":
				case "4":
					SetString(key, "Bit 4");
					break;

				case "five":
				case "5":
					SetString(key, "Bit 5");
					break;

				case "six":
				case "6":
					SetString(key, "Bit 6");
					break;

				case "seven":
				case "7":
					SetString(key, "Bit 7");
					break;

				case "eight":
				case "8":
					SetString(key, "Bit 8");
					break;

				case "nine":
				case "9":
					SetString(key, "Bit 9");
					break;

				case "ten":
				case "10":
					SetString(key, "Bit 10");
					break;

				case "eleven":
				case "11":
					SetString(key, "Bit 11");
					break;

				case "twelve":
				case "12":
					SetString(key, "Bit 12");
					break;

				case "thirteen":
				case "13":
					SetString(key, "Bit 13");
					break;

				case "fourteen":
				case "14":
					SetString(key, "Bit 14");
					break;

				case "fifteen":
				case "15":
					SetString(key, "Bit 15");
					break;

				default:
					SetString(key, "Bit 0");
					break;
			}
		}

		public void SetAddress(string key, Uri value) {
			// A null address stores the Resources.DefaultHostAddress text; otherwise the Uri's
			// string form is stored through SetString.
			if(value == null)
				SetString(key, Resources.DefaultHostAddress);
			else
				SetString(key, value.ToString());
		}

		public Uri GetAddress(string key, Uri defaultValue) {
			// A null default is replaced by a Uri built from Resources.DefaultHostAddress, which
			// then serves as both the stored default and the fallback.
			if(defaultValue == null)
				defaultValue = new Uri(Resources.DefaultHostAddress);

			var retval = GetString(key, defaultValue.ToString());
			// RelativeOrAbsolute also accepts relative text, so defaultValue is returned only when
			// Uri creation fails outright.
			if(Uri.TryCreate(retval, UriKind.RelativeOrAbsolute, out var uri)) return uri;
			return defaultValue;
		}

		#endregion
		#endregion

		/// <summary>
		/// Clone's this configuration.
		/// </summary>
		public object Clone() {
			// The initializer runs the standard setters first, and the loop then overwrites every
			// entry with its stored form, so Notes is copied still escaped and is not encoded a
			// second time.
			var clone = new DeviceConfiguration {
				DeviceName = DeviceName,
				Protocol = Protocol,
				ProtocolDllPath = ProtocolDllPath,
				ProtocolVersion = ProtocolVersion,
				Disabled = Disabled
			};

			foreach (var item in m_MachineSettings.Keys)
				clone[item] = this[item];
			
			return clone;
		}
	}
}
