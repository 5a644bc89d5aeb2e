/*
 * Holds the stats table, where each row parses eight numeric columns, keeps an upgrade string and
 * splits a pipe-separated effects cell into a list. AddRowGeneric reads ten entries per input list
 * and appends the row. GetRow and GetGenRow cast a rowIds value, or a parsed name, to an index
 * into Rows, so rows must be added in rowIds order. The effects list is written back as
 * pipe-joined text wherever a row is rendered: by position, by column name and in ToString. A
 * numeric cell that fails to parse is logged and left at zero, and the rest of the row is still
 * filled.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace GoogleFu
{	
	[System.Serializable]
	public class DbStatsRow : IGoogleFuRow {
		public int _attack;
		public float _critical;
		public int _hp;
		public int _hpregen;
		public int _defense;
		public int _ap;
		public int _magic;
		public int _magicregen;
		/// <summary>
		/// Initialized here so the constructor can append to it directly. A row with an empty
		/// effects cell keeps an empty list rather than null.
		/// </summary>
		public List<string> _effects = new List<string>();
		public string _upgrade;
	 /*GFU_GENERATE BEGIN BODY*/
		public DbStatsRow(string __attack
											, string __critical
											, string __hp
											, string __hpregen
											, string __defense
											, string __ap
											, string __magic
											, string __magicregen
											, string __effects
											, string __upgrade )
		{
			// Every numeric column follows the same pattern: on failure the error is logged, the
			// field keeps 0, and parsing moves on to the next column.
			int resultattack;
			if (int.TryParse(__attack, out resultattack))
			{
			    _attack = (int)resultattack;
			}
			else
			{
                Debug.LogError("Failed To Convert attack string: " + __attack + " to int");
			}
			float resultcritical;
			// float.TryParse follows the current culture, so whether "0.25" is read as a quarter
			// depends on that culture's decimal separator.
			if (float.TryParse(__critical, out resultcritical))
			{
			    _critical = (float)resultcritical;
			}
			else
			{
                Debug.LogError("Failed To Convert critical string: " + __critical + " to float");
			}
			int resulthp;
			if (int.TryParse(__hp, out resulthp))
			{
			    _hp = (int)resulthp;
			}
			else
			{
                Debug.LogError("Failed To Convert hp string: " + __hp + " to int");
			}
			int resulthpregen;
			if (int.TryParse(__hpregen, out resulthpregen))
			{
			    _hpregen = (int)resulthpregen;
			}
			else
			{
                Debug.LogError("Failed To Convert hpregen string: " + __hpregen + " to int");
			}
			int resultdefense;
			if (int.TryParse(__defense, out resultdefense))
			{
			    _defense = (int)resultdefense;
			}
			else
			{
                Debug.LogError("Failed To Convert defense string: " + __defense + " to int");
			}
			int resultap;
			if (int.TryParse(__ap, out resultap))
			{
			    _ap = (int)resultap;
			}
			else
			{
                Debug.LogError("Failed To Convert ap string: " + __ap + " to int");
			}
			int resultmagic;
			if (int.TryParse(__magic, out resultmagic))
			{
			    _magic = (int)resultmagic;
			}
			else
			{
                Debug.LogError("Failed To Convert magic string: " + __magic + " to int");
			}
			int resultmagicregen;
			if (int.TryParse(__magicregen, out resultmagicregen))
			{
			    _magicregen = (int)resultmagicregen;
			}
			else
			{
                Debug.LogError("Failed To Convert magicregen string: " + __magicregen + " to int");
			}
			// Splitting on '|' with RemoveEmptyEntries drops blank pieces. For example,
			// "HARDEN||BURNING|" gives [HARDEN, BURNING], and an empty cell gives no effects.
			string[] effectsStrings = __effects.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			for(int i = 0; i < effectsStrings.Length; i++)
			{
				_effects.Add(effectsStrings[i]);
			}
			_upgrade = __upgrade;
		}
		/// <summary>
		/// There are ten columns, indexes 0 to 9, in the same order as the constructor's
		/// parameters.
		/// </summary>
		public int Length
		{
			get
			{
				return 10;
			}
		}
        public string this[int i]
        {
            get
            {
                return GetStringDataByIndex(i);
            }
        }
		
		public string GetStringDataByIndex(int index)
		{
		    string theValue = string.Empty;
					
	        switch (index)
	        {
	            case (0):
	               theValue = this._attack.ToString();
	                break;
	            case (1):
	               theValue = this._critical.ToString();
	                break;
	            case (2):
	               theValue = this._hp.ToString();
	                break;
	            case (3):
	               theValue = this._hpregen.ToString();
	                break;
	            case (4):
	               theValue = this._defense.ToString();
	                break;
	            case (5):
	               theValue = this._ap.ToString();
	                break;
	            case (6):
	               theValue = this._magic.ToString();
	                break;
	            case (7):
	               theValue = this._magicregen.ToString();
	                break;
	            case (8):
	               // Joining with '|' restores the cell format, but blanks removed at parse time
	               // stay gone, so the example above comes back as "HARDEN|BURNING".
	               theValue = string.Join("|", this._effects.ToArray());
	                break;
	            case (9):
	               theValue = this._upgrade.ToString();
	                break;
	            default:

	                break;
	        }
	        return theValue;
		}
		
		public string GetStringData(string colID)
		{
			string theValue = string.Empty;

	        // Column names match after lowering, so "HpRegen" finds hpregen, and unknown names
	        // give an empty string.
	        switch (colID.ToLower())
	        {
	            case ("attack"):
	               theValue = this._attack.ToString();
	                break;
	            case ("critical"):
	               theValue = this._critical.ToString();
	                break;
	            case ("hp"):
	               theValue = this._hp.ToString();
	                break;
	            case ("hpregen"):
	               theValue = this._hpregen.ToString();
	                break;
	            case ("defense"):
	               theValue = this._defense.ToString();
	                break;
	            case ("ap"):
	               theValue = this._ap.ToString();
	                break;
	            case ("magic"):
	               theValue = this._magic.ToString();
	                break;
	            case ("magicregen"):
	               theValue = this._magicregen.ToString();
	                break;
	            case ("effects"):
	               theValue = string.Join("|", this._effects.ToArray());
	                break;
	            case ("upgrade"):
	               theValue = this._upgrade.ToString();
	                break;
	            default:

	                break;
	        }
	
	        return theValue;		
		}
		
		public override string ToString()
        {
            string result = string.Empty;
			result += "{attack : " + _attack.ToString() + "} ";
			// float.ToString also follows the current culture, so the critical value may print
			// with a comma as its decimal separator.
			result += "{critical : " + _critical.ToString() + "} ";
			result += "{hp : " + _hp.ToString() + "} ";
			result += "{hpregen : " + _hpregen.ToString() + "} ";
			result += "{defense : " + _defense.ToString() + "} ";
			result += "{ap : " + _ap.ToString() + "} ";
			result += "{magic : " + _magic.ToString() + "} ";
			result += "{magicregen : " + _magicregen.ToString() + "} ";
			result += "{effects : " + string.Join("|", _effects.ToArray()) + "} ";
			result += "{upgrade : " + _upgrade.ToString() + "} ";
            return result;
        }
	}
	 /*GFU_GENERATE END*/
	
    public class DbStats : GoogleFuComponentBase, IGoogleFuDB
    {

 		/*GFU_GENERATE BEGIN HEADER*/
        public string[] rowNames = new string[]{"SPIDER_SILK","DRAGON_CLOTH","KNIGHTS_EMBLEM","GRATS_TAIL","MAGES_FEATHER","ABYSS_MIRROR","NIGHTMARE_CATCHER","FIRE_RUNE","SOULASS_BLADE","SOULASS_HILT","SOULASS_POMMEL"};
        /// <summary>
        /// SPIDER_SILK is 0 and SOULASS_POMMEL is 10, so eleven rows are needed for every id to
        /// resolve.
        /// </summary>
        public enum rowIds
        {
SPIDER_SILK, DRAGON_CLOTH, KNIGHTS_EMBLEM, GRATS_TAIL, MAGES_FEATHER, ABYSS_MIRROR, NIGHTMARE_CATCHER, FIRE_RUNE, SOULASS_BLADE, SOULASS_HILT, SOULASS_POMMEL	    }
 		/*GFU_GENERATE END*/

        public List<DbStatsRow> Rows = new List<DbStatsRow>();

        public override void AddRowGeneric(List<string> input)
        {
            // Entries are read in the order attack, critical, hp, hpregen, defense, ap, magic,
            // magicregen, effects, upgrade. Fewer than ten throws ArgumentOutOfRangeException.
            Rows.Add(new DbStatsRow(input[0], input[1], input[2], input[3], input[4], input[5], input[6], input[7], input[8], input[9]));
        }

        public override void Clear()
        {
            Rows.Clear();
        }

		#region IGoogleFuDB implementation
		public IGoogleFuRow GetGenRow (string in_RowString)
		{
		    IGoogleFuRow result=null;
		    try 	
		    {
		        // Unknown names and names whose index exceeds the row count both land in this
		        // catch, since ArgumentOutOfRangeException is an ArgumentException. The result is
		        // null.
		        result = Rows[(int)System.Enum.Parse(typeof(rowIds), in_RowString)];	
		    } 
		    catch (System.ArgumentException)
		    {
		        Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
		    }
		    return result;
		}

		public IGoogleFuRow GetGenRow (rowIds in_RowID)
		{
		    IGoogleFuRow result=null;
		    try
		    {
		        result = Rows[(int)in_RowID];
		    }
		    catch (System.ArgumentOutOfRangeException e)
		    {
		        Debug.LogError(in_RowID + " not found: " + e.Message);
		    }
		    return result;
		}

		#endregion
	    /*GFU_GENERATE BEGIN BODYMETHODS*/
		public DbStatsRow GetRow (rowIds in_RowID)
		{
		    DbStatsRow result=null;
		    try
		    {
		        // GetRow(rowIds.FIRE_RUNE) reads Rows[7]. With seven or fewer rows the error is
		        // logged and null is returned.
		        result = Rows[(int)in_RowID];
		    }
		    catch (System.ArgumentOutOfRangeException e)
		    {
		        Debug.LogError(in_RowID + " not found: " + e.Message);
		    }
		    return result;
		}
		public DbStatsRow GetRow (string in_RowString)
		{
		    DbStatsRow result=null;
		    try 	
		    {
		        result = Rows[(int)System.Enum.Parse(typeof(rowIds), in_RowString)];	
		    } 
		    catch (System.ArgumentException)
		    {
		        Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
		    }
		    return result;
		}
		/*GFU_GENERATE END*/
    }
}
