/*
 * Holds shared button colors for the main form, switched on only by USE_BUTTON_COLOR. It also
 * names each row of the total-cp list by its position, and pairs one skill row with its attack
 * rows.
 */
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Web;
using System.Drawing.Printing;

namespace GurpsCharacterGenerator {
	public partial class Form1 : Form {
		public static bool USE_BUTTON_COLOR = false;
		public static Color BUTTON_COLOR_ENTRY = Color.Cyan;
		public static Color BUTTON_COLOR_CHANGE = Color.Yellow;
		public static Color BUTTON_COLOR_DELETE = Color.Pink;
		public static Color BUTTON_COLOR_CLOSE = SystemColors.Control;
		public static Color BUTTON_COLOR_COMBOBOX = Color.LightGray;
		// lstTotalCp の行番号
		private enum TOTAL_CP_ROW {
			STATUS, FEATURE_PLUS, FEATURE_MINUS, QUIRKS, SKILL, YOURYOKU, YOUJUTSU, WEAKPOINT, HUMAN_FACE, TOTAL, REMAIN
		}
		private class WeponAtackSkill {
			internal DataRow row_skill = null;
			/// <summary>
			/// Returns the first entry of rows_atack, or null while that list is empty.
			/// </summary>
			internal DataRow row_atack {
				get {
					if (rows_atack.Count > 0) {
						return (DataRow)rows_atack[0];
					} else {
						return null;
					}
				}
			}
			internal ArrayList rows_atack = new ArrayList();
		}
	}
}
