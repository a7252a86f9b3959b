/*
 * Checks GurpsStatus_Youma point costs and damage strings. Each test wraps a fresh row of the
 * character's status table, sets abilities, then reads either the cp figures after ReCalcAllCp or
 * the thrust and swing dice text. The last test shows MinimumLevel lowering the strength that
 * damage is taken from.
 */
using System.Data;
using System.Reflection;
using Xunit;

namespace GurpsCharacterGenerator.Tests
{
	public class GurpsStatusTests
	{
		// 能力値の行はキャラクターが作る表（my_status）から取る
		internal static GurpsStatus_Youma NewStatus()
		{
			GurpsCharacter_Youma character = new GurpsCharacter_Youma();
			// dtStatus is non-public on GurpsCharacter, so reflection reads it. The row must come
			// from that table so it has its columns, and it is added to Rows before
			// GurpsStatus_Youma wraps it.
			DataTable dt = (DataTable)typeof(GurpsCharacter).GetField("dtStatus", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(character);
			DataRow row = dt.NewRow();
			dt.Rows.Add(row);
			return new GurpsStatus_Youma(row);
		}

		[Theory]
		[InlineData(8, -15)]
		[InlineData(12, 20)]
		[InlineData(20, 110)]
		[InlineData(26, 155)]
		[InlineData(45, 182)]
		public void StCostFollowsTheYoumaTable(int st, int cp)
		{
			GurpsStatus_Youma status = NewStatus();
			status.ST = st;
			// ReCalcAllCp returns the recalculated total, which matches ST_cp here because only ST
			// differs from a new row.
			Assert.Equal(cp, status.ReCalcAllCp());
			Assert.Equal(cp, status.ST_cp);
		}

		[Fact]
		public void OtherAbilitiesUseTheBasicTable()
		{
			GurpsStatus_Youma status = NewStatus();
			status.DX = 7;
			status.IQ = 14;
			status.HT = 20;
			status.ReCalcAllCp();
			Assert.Equal(-20, status.DX_cp);
			Assert.Equal(45, status.IQ_cp);
			Assert.Equal(175, status.HT_cp);
		}

		[Theory]
		[InlineData(12, "1D-1", "1D+2")]
		[InlineData(20, "2D-1", "3D+2")]
		[InlineData(40, "4D+1", "7D-1")]
		[InlineData(60, "7D-1", "9D")]
		public void DamageFollowsStrength(int st, string thrust, string swing)
		{
			GurpsStatus_Youma status = NewStatus();
			status.ST = st;
			Assert.Equal(thrust, status.GetThrustString(0));
			Assert.Equal(swing, status.GetSwingString(0));
		}

		[Fact]
		public void ShrinkingHalvesTheStrengthUsedForDamage()
		{
			GurpsStatus_Youma status = NewStatus();
			status.ST = 20;
			status.MinimumLevel = 2;
			// With ST 20 and MinimumLevel 2 the reduced strength is 10. The thrust 1D-2 and swing
			// 1D expected below are read from that 10, not from 20.
			Assert.Equal(10, status.MinimumST);
			Assert.Equal("1D-2", status.GetThrustString(0));
			Assert.Equal("1D", status.GetSwingString(0));
			Assert.Equal("1D", status.GetThrustString(2));
			status.ST = 200;
			Assert.Equal("11D", status.GetThrustString(0));
		}
	}
}
