/*
 * Prices an attribute set that can depend on a base set. Its cost covers only what exceeds the
 * base, scaled by a percentage, and ST above 15 is priced on its own curve. Damage dice and
 * bonuses are computed from MinimumST, which divides ST by a level stored in the row, and the base
 * tables are extended past ST 26 or 50. Until SetBaseStatus runs, base_status is null and CalcCp
 * prices the attributes alone.
 */
using System;
using System.Data;
using System.Linq;

namespace GurpsCharacterGenerator {
	internal class GurpsStatus_Youma : GurpsStatus {
		private GurpsStatus_Youma base_status;

		/// <summary>
		/// An empty STATUS_TITLE is filled in and written back to the row. Number 0 gets "通常時", and
		/// any other number gets "条件" followed by the number.
		/// </summary>
		internal string status_title {
			get {
				string title = row["STATUS_TITLE"] + "";
				if (title != "") {
					return title;
				} else {
					if (status_number == 0) {
						status_title = "通常時";
					} else {
						status_title = "条件" + status_number;
					}
					return status_title;
				}
			}
			set {
				row["STATUS_TITLE"] = value;
			}
		}

		internal int status_number {
			get { return (int)row["STATUS_NUMBER"]; }
			set { row["STATUS_NUMBER"] = value; }
		}

		int cp_percent {
			get { return (int)row["COST_PERCENT"]; }
			set { row["COST_PERCENT"] = value; }
		}

		/// <summary>
		/// DBNull or 0 is replaced by 1 and stored, so MinimumST never divides by zero.
		/// </summary>
		internal int MinimumLevel {
			get {
				if (row["MINIMUM_LEVEL"] == DBNull.Value || (int)row["MINIMUM_LEVEL"] == 0) {
					row["MINIMUM_LEVEL"] = 1;
					return 1;
				} else {
					return (int)row["MINIMUM_LEVEL"];
				}
			}
			set { row["MINIMUM_LEVEL"] = value; }
		}

		/// <summary>
		/// For example, ST 60 at level 4 gives 15; any result below 1 is raised to 1.
		/// </summary>
		internal int MinimumST {
			get {
				return Math.Max(1, ST / MinimumLevel);
			}
		}

		internal GurpsStatus_Youma(DataRow row) : base(row) { }

		/// <summary>
		/// base_status and cp_percent must be assigned first. The four assignments that follow
		/// raise each attribute to at least the base value, and each one reprices through CalcCp,
		/// which reads both fields.
		/// </summary>
		internal void SetBaseStatus(int status_number, GurpsStatus_Youma base_status, int cp_percent) {
			this.status_number = status_number;
			this.base_status = base_status;
			this.cp_percent = cp_percent;
			if (status_title == "") {
				status_title = "条件" + this.status_number;
			}
			this.ST = Math.Max(ST, base_status.ST);
			this.DX = Math.Max(DX, base_status.DX);
			this.IQ = Math.Max(IQ, base_status.IQ);
			this.HT = Math.Max(HT, base_status.HT);
		}

		internal void SetPercent(int cp_percent) {
			this.cp_percent = cp_percent;
		}

		internal virtual bool CheckBigsizeLevel(int big_level) {
			return CheckBigsizeLevel(big_level, ST);
		}

		/// <summary>
		/// For example, level 2 accepts ST 36 to 90, and level 5 accepts ST 130 to 150.
		/// </summary>
		internal static bool CheckBigsizeLevel(int big_level, int st) {
			return (BigsizeMinST(big_level) <= st && st <= BigsizeMaxST(big_level));
		}

		internal static int BigsizeMinST(int big_level) {
			switch (big_level) {
				case 0: return 0;
				case 1: return 20;
				case 2: return 36;
				case 3: return 56;
				case 4: return 90;
				default: return big_level * 20 + 30;
			}
		}
		internal static int BigsizeMaxST(int big_level) {
			return big_level * 20 + 50;
		}

		internal int ReCalcAllCp() {
			CalcCp(STATUS_TYPE.ST);
			CalcCp(STATUS_TYPE.DX);
			CalcCp(STATUS_TYPE.IQ);
			CalcCp(STATUS_TYPE.HT);
			return TotalCp;
		}

		/// <summary>
		/// For example, ST 20 costs 110 and a base ST of 12 costs 20. The difference of 90, at 50
		/// percent, stores 45; the int cast truncates any fraction.
		/// </summary>
		internal override int CalcCp(STATUS_TYPE status)
		{
			double cp = CalcDefaultCp(status);
			if (base_status != null)
			{
				cp -= base_status.CalcDefaultCp(status);
			}
			cp = cp * cp_percent / 100;
			SetStatusCP(status, (int)cp);
			return (int)cp;
		}

		/// <summary>
		/// Above 15, ST leaves the base table: 20 gives 110, 24 gives 145, and 40 gives 180. The
		/// result is a double, so 31 gives 175.5 before scaling.
		/// </summary>
		protected double CalcDefaultCp(STATUS_TYPE status)
		{
			double cp = 0;
			if (status == STATUS_TYPE.ST)
			{
				if (ST <= 15)
				{
					cp = base.CalcCp(status);
				}
				else if (ST <= 23)
				{
					cp = (ST - 9) * 10;
				}
				else if (ST <= 30)
				{
					cp = ST * 5 + 25;
				}
				else
				{
					cp = ST * 0.5 + 160;
				}
			}
			else
			{
				cp = base.CalcCp(status);
			}
			return cp;
		}

		/// <summary>
		/// From ST 51 the dice are fixed by range: 51 to 54 give 5, 55 to 59 give 6, and 60 to 69
		/// give 7. From 70 the formula is st / 10 + 1, so 85 gives 9.
		/// </summary>
		internal override int GetThrustDice(int st)
		{
			if (st <= 50)
			{
				return base.GetThrustDice(st);
			}
			if (st >= 100)
			{
				return st / 10 + 1;
			}
			else if (st >= 70)
			{
				return (st / 10) + 1;
			}
			else if (st >= 60)
			{
				return 7;
			}
			else if (st >= 55)
			{
				return 6;
			}
			else
			{
				return 5;
			}
		}

		internal override int GetThrustPlus(int st)
		{
			if (st <= 50)
			{
				return base.GetThrustPlus(st);
			}
			else if (st >= 100)
			{
				return 0;
			}
			else if (st >= 70)
			{
				if (st % 10 >= 5)
				{
					return 2;
				}
				else
				{
					return 0;
				}
			}
			else if (st >= 65)
			{
				return 1;
			}
			else if (st >= 60)
			{
				return -1;
			}
			else if (st >= 55)
			{
				return 0;
			}
			else
			{
				return 2;
			}
		}

		/// <summary>
		/// ST 27 to 49 use (st + 17) / 8, so 27 gives 5. From 50 the formula is st / 10 + 3, so 50
		/// gives 8.
		/// </summary>
		internal override int GetSwingDice(int st)
		{
			if (st <= 26)
			{
				return base.GetSwingDice(st);
			}
			else if (st >= 50)
			{
				return (st / 10) + 3;
			}
			else
			{
				return (st + 17) / 8;
			}
		}

		internal override int GetSwingPlus(int st)
		{
			if (st <= 26)
			{
				return base.GetSwingPlus(st);
			}
			else if (st >= 100)
			{
				return 0;
			}
			else if (st >= 60)
			{
				if (st % 10 >= 5)
				{
					return 2;
				}
				else
				{
					return 0;
				}
			}
			else if (st >= 55)
			{
				return 1;
			}
			else if (st >= 50)
			{
				return -1;
			}
			else if (st >= 45)
			{
				return 1;
			}
			else
			{
				return (st + 25) / 2 % 4 - 1;
			}
		}

		/// <summary>
		/// ST 16 to 39 round st - 1 down to a multiple of 5, so 23 gives 20. From 40 the formula is
		/// st / 10 + 32, so 40 gives 36.
		/// </summary>
		internal override int GetFatiguePoint(int st)
		{
			if (st <= 15)
			{
				return st;
			}
			else if (st < 40)
			{
				return st - 1 - (st - 1) % 5;
			}
			else
			{
				return (st / 10) + 32;
			}
		}

		/// <summary>
		/// This and the dice and bonus members below use MinimumST in place of ST.
		/// </summary>
		internal override string GetThrustString(int damage_bonus) {
			return GetThrustString(MinimumST, damage_bonus);
		}

		internal override string GetSwingString(int damage_bonus) {
			return GetSwingString(MinimumST, damage_bonus);
		}

		internal override int thrust_dice {
			get {
				return GetThrustDice(MinimumST);
			}
		}

		internal override int thrust_plus {
			get {
				return GetThrustPlus(MinimumST);
			}
		}

		internal override int swing_dice {
			get {
				return GetSwingDice(MinimumST);
			}
		}

		internal override int swing_plus {
			get {
				return GetSwingPlus(MinimumST);
			}
		}
	}
}
