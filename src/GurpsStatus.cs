/*
 * Wraps one DataRow that holds the four attributes ST, DX, IQ and HT, plus a matching "_cp" cost
 * column for each. Column names come from the enum names, so the row needs columns such as ST and
 * ST_cp. Writing an attribute through SetStatus stores the value and then reprices it at once
 * through the virtual CalcCp. TotalCp adds up the stored costs. Damage dice, damage bonuses and
 * fatigue are formulas of ST that subclasses can override.
 */
using System.Data;

namespace GurpsCharacterGenerator {
	internal class GurpsStatus {
		internal enum STATUS_TYPE : int {
			ST = 0,
			DX = 1,
			IQ = 2,
			HT = 3,
			UNKNOWN
		}

		protected DataRow row;

		internal GurpsStatus(DataRow row) {
			this.row = row;
		}

		/// <summary>
		/// Any string that matches none of the four cases, empty included, maps to UNKNOWN.
		/// GetStatus and GetStatusCP turn UNKNOWN into 0.
		/// </summary>
		internal static STATUS_TYPE StatusString2StatusType(string status_string) {
			switch (status_string) {
				case "体力":
					return STATUS_TYPE.ST;
				case "敏捷力":
					return STATUS_TYPE.DX;
				case "知力":
					return STATUS_TYPE.IQ;
				case "生命力":
					return STATUS_TYPE.HT;
			}
			return STATUS_TYPE.UNKNOWN;
		}

		internal static string StatusType2StatusString(STATUS_TYPE status_type) {
			switch (status_type) {
				case STATUS_TYPE.ST:
					return "体力";
				case STATUS_TYPE.DX:
					return "敏捷力";
				case STATUS_TYPE.IQ:
					return "知力";
				case STATUS_TYPE.HT:
					return "生命力";
			}
			return "";
		}

		internal static STATUS_TYPE[] GetAllStatusType() {
			return new STATUS_TYPE[] { STATUS_TYPE.ST, STATUS_TYPE.DX, STATUS_TYPE.IQ, STATUS_TYPE.HT };
		}

		/// <summary>
		/// Reads the column named after the enum value, so ST reads row["ST"]. The cast needs a
		/// non-null int cell.
		/// </summary>
		internal int GetStatus(STATUS_TYPE status) {
			if (status == STATUS_TYPE.UNKNOWN) {
				return 0;
			} else {
				return (int)row[status.ToString()];
			}
		}

		internal int GetStatus(string status_string) {
			STATUS_TYPE type = StatusString2StatusType(status_string);
			return GetStatus(type);
		}

		internal int GetStatusCP(STATUS_TYPE status) {
			if (status == STATUS_TYPE.UNKNOWN) {
				return 0;
			} else {
				return (int)row[status.ToString() + "_cp"];
			}
		}
		/// <summary>
		/// The value is stored first, so that RecalcStatusCp reads back and prices the new value.
		/// </summary>
		internal void SetStatus(STATUS_TYPE status, int value) {
			row[status.ToString()] = value;
			RecalcStatusCp(status);
		}

		protected void SetStatusCP(STATUS_TYPE status, int cp) {
			row[status.ToString() + "_cp"] = cp;
		}

		internal virtual int ST {
			get { return GetStatus(STATUS_TYPE.ST); }
			set { SetStatus(STATUS_TYPE.ST, value); }
		}

		internal virtual int ST_cp {
			get { return GetStatusCP(STATUS_TYPE.ST); }
		}

		internal virtual int DX {
			get { return GetStatus(STATUS_TYPE.DX); }
			set { SetStatus(STATUS_TYPE.DX, value); }
		}

		internal virtual int DX_cp {
			get { return GetStatusCP(STATUS_TYPE.DX); }
		}

		internal virtual int IQ {
			get { return GetStatus(STATUS_TYPE.IQ); }
			set { SetStatus(STATUS_TYPE.IQ, value); }
		}

		internal virtual int IQ_cp {
			get { return GetStatusCP(STATUS_TYPE.IQ); }
		}

		internal virtual int HT {
			get { return GetStatus(STATUS_TYPE.HT); }
			set { SetStatus(STATUS_TYPE.HT, value); }
		}

		internal virtual int HT_cp {
			get { return GetStatusCP(STATUS_TYPE.HT); }
		}

		/// <summary>
		/// For example, DX 12 and HT 11 give 23 / 4.0 = 5.75; dividing by 4.0 keeps the fraction.
		/// </summary>
		internal virtual double MovementBase {
			get {
				return (DX + HT) / 4.0;
			}
		}

		internal virtual string GetThrustString(int damage_bonus) {
			return GetThrustString(ST, damage_bonus);
		}

		internal virtual string GetSwingString(int damage_bonus) {
			return GetSwingString(ST, damage_bonus);
		}

		internal virtual int thrust_dice {
			get {
				return GetThrustDice(ST);
			}
		}

		internal virtual int thrust_plus {
			get {
				return GetThrustPlus(ST);
			}
		}

		internal virtual int swing_dice {
			get {
				return GetSwingDice(ST);
			}
		}

		internal virtual int swing_plus {
			get {
				return GetSwingPlus(ST);
			}
		}

		internal virtual int FatiguePoint {
			get {
				return GetFatiguePoint(ST);
			}
		}

		internal virtual string GetThrustString(int st, int damage_bonus) {
			int thrust_plus_st = damage_bonus + thrust_plus;
			return GurpsCharacter.CreateDamageString(thrust_dice, thrust_plus_st);
		}

		internal virtual string GetSwingString(int st, int damage_bonus) {
			int swing_plus_st = damage_bonus + swing_plus;
			return GurpsCharacter.CreateDamageString(swing_dice, swing_plus_st);
		}

		/// <summary>
		/// Above 18, the dice grow by one for every 8 ST. For example, ST 27 gives (27 - 3) / 8 =
		/// 3, since integer division truncates.
		/// </summary>
		internal virtual int GetThrustDice(int st) {
			if (st <= 4) {
				return 0;
			} else if (st <= 18) {
				return 1;
			} else {
				return (st - 3) / 8;
			}
		}

		/// <summary>
		/// ST 6 gives -4, and ST 9 gives 10 / 2 - 7 = -2. Above 10 the bonus cycles through -1 to
		/// 2: ST 13 gives 18 / 2 % 4 - 1 = 0, and ST 15 gives 10 % 4 - 1 = 1.
		/// </summary>
		internal virtual int GetThrustPlus(int st) {
			if (st <= 4) {
				return 0;
			} else if (st <= 7) {
				return st - 10;
			} else if (st <= 10) {
				return (st + 1) / 2 - 7;
			} else {
				return (st + 5) / 2 % 4 - 1;
			}
		}

		/// <summary>
		/// For example, ST 13 gives 12 / 4 - 1 = 2 dice, and GetSwingPlus gives 12 % 4 - 1 = -1, so
		/// the swing is 2 dice minus 1.
		/// </summary>
		internal virtual int GetSwingDice(int st) {
			if (st <= 4) {
				return 0;
			} else if (st <= 12) {
				return 1;
			} else {
				return (st - 1) / 4 - 1;
			}
		}

		internal virtual int GetSwingPlus(int st) {
			if (st <= 4) {
				return 0;
			} else if (st <= 12) {
				return st - 10;
			} else {
				return (st - 1) % 4 - 1;
			}
		}

		internal virtual int GetFatiguePoint(int st) {
			return st;
		}

		/// <summary>
		/// Values 1 to 17 have fixed costs. Every other value uses (st - 13) * 25, so 18 gives 125;
		/// values below 1 also fall to that formula.
		/// </summary>
		internal virtual int CalcCp(STATUS_TYPE status) {
			int st = GetStatus(status);
			switch (st) {
				case 1:
					return -80;
				case 2:
					return -70;
				case 3:
					return -60;
				case 4:
					return -50;
				case 5:
					return -40;
				case 6:
					return -30;
				case 7:
					return -20;
				case 8:
					return -15;
				case 9:
					return -10;
				case 10:
					return 0;
				case 11:
					return 10;
				case 12:
					return 20;
				case 13:
					return 30;
				case 14:
					return 45;
				case 15:
					return 60;
				case 16:
					return 80;
				case 17:
					return 100;
				default:
					return (st - 13) * 25;
			}
		}

		/// <summary>
		/// Prices the stored value through the virtual CalcCp, so a subclass override decides the
		/// cost. The result is then written to the "_cp" column.
		/// </summary>
		protected virtual int RecalcStatusCp(STATUS_TYPE status) {
			int cp = CalcCp(status);
			SetStatusCP(status, cp);
			return cp;
		}

		/// <summary>
		/// Adds up the stored costs, not freshly computed ones, so it reflects the last SetStatus
		/// or recalculation.
		/// </summary>
		internal virtual int TotalCp {
			get {
				return ST_cp + DX_cp + IQ_cp + HT_cp;
			}
		}
	}
}
