/*
 * Splits a skill-base text such as "DX-4" or one with an X/Y ratio into a base name, a ratio and a
 * signed modifier, first dropping a trailing "(固定)" marker. For example, "DX-4" leaves
 * base_original_name "DX" and after_skill "-4".
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;


namespace GurpsCharacterGenerator
{
	internal class NonLearnSkillData
	{
		internal string original_text;

		// 基本ベース
		internal string base_name = "";



		/// <summary>
		/// 残りをくっつける
		/// </summary>
		internal string after_skill
		{
			// Everything after the base name in the marker-free text. This depends on
			// base_original_name being a prefix of original_text, which the constructor ensures by
			// only trimming the end.
			get { return original_text.Substring( base_original_name.Length ); }
		}

		internal string base_original_name;
		internal int plus;

		internal int base_status_x=1;
		internal int base_status_per=1;

		internal NonLearnSkillData( string base_status_name )
		{
			original_text = commonRegex.regex.replace(base_status_name, "\\(固定\\)$", "");



			string base_skill = commonRegex.regex.replace( original_text, "\\(.+\\)","");

			// 成功率
			base_status_x = commonRegex.regex.matchOnce2int( base_skill, "\\D(\\-?\\d+)/", 1 );
			base_status_per = commonRegex.regex.matchOnce2int( base_skill, "\\d/(\\d+)", 1 ); 

			// +
			plus = commonRegex.regex.matchOnce2int(base_skill, "([\\+\\-]\\d+)$", 0);

			
			// Removes the trailing run of digits, signs and slashes. Bracketed parts and the words
			// "他の", "似た" and "同種の" are then stripped to give base_name.
			base_original_name = commonRegex.regex.replace( original_text, "[\\+\\-\\d][\\d/\\+\\-]*$","");
			base_name = commonRegex.regex.replace(base_original_name,"\\(.+\\)","").Replace("他の","").Replace("似た","").Replace("同種の", "");
		}

	}



}
