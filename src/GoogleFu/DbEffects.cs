/*
 * Holds a table of effect rows, each with three text columns (prefab, title, description) copied
 * as given, and finds rows by the five rowIds names. AddRowGeneric appends one row per input list,
 * so rows must be added in rowIds order for GetRow and GetGenRow to return the intended row.
 * Columns can be read by position through the indexer or by name through GetStringData, and both
 * return an empty string for a column that does not exist.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace GoogleFu
{	
	[System.Serializable]
	public class DbEffectsRow : IGoogleFuRow {
		public string _prefab;
		public string _title;
		public string _description;
	 /*GFU_GENERATE BEGIN BODY*/
		public DbEffectsRow(string __prefab
											, string __title
											, string __description )
		{
			_prefab = __prefab;
			_title = __title;
			_description = __description;
		}
		/// <summary>
		/// This column count matches the indexes 0 to 2 that GetStringDataByIndex answers, so a
		/// loop from 0 to Length visits every column.
		/// </summary>
		public int Length
		{
			get
			{
				return 3;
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
					
	        // Index 3 or any negative index falls to the default case and returns an empty string
	        // rather than throwing.
	        switch (index)
	        {
	            case (0):
	               theValue = this._prefab.ToString();
	                break;
	            case (1):
	               theValue = this._title.ToString();
	                break;
	            case (2):
	               theValue = this._description.ToString();
	                break;
	            default:

	                break;
	        }
	        return theValue;
		}
		
		public string GetStringData(string colID)
		{
			string theValue = string.Empty;

	        switch (colID.ToLower())
	        {
	            case ("prefab"):
	               theValue = this._prefab.ToString();
	                break;
	            case ("title"):
	               theValue = this._title.ToString();
	                break;
	            case ("description"):
	               theValue = this._description.ToString();
	                break;
	            default:

	                break;
	        }
	
	        return theValue;		
		}
		
		/// <summary>
		/// Produces one "{column : value} " group per column, so every result ends with a space.
		/// </summary>
		public override string ToString()
        {
            string result = string.Empty;
			result += "{prefab : " + _prefab.ToString() + "} ";
			result += "{title : " + _title.ToString() + "} ";
			result += "{description : " + _description.ToString() + "} ";
            return result;
        }
	}
	 /*GFU_GENERATE END*/
	
    public class DbEffects : GoogleFuComponentBase, IGoogleFuDB
    {

 		/*GFU_GENERATE BEGIN HEADER*/
        public string[] rowNames = new string[]{"HARDEN","CUNNING","STILL_STANDING","MANIACAL","BURNING"};
        public enum rowIds
        {
HARDEN, CUNNING, STILL_STANDING, MANIACAL, BURNING	    }
 		/*GFU_GENERATE END*/

        public List<DbEffectsRow> Rows = new List<DbEffectsRow>();

        public override void AddRowGeneric(List<string> input)
        {
            // Takes the first three entries in column order. Fewer than three throws
            // ArgumentOutOfRangeException, and extra entries are ignored.
            Rows.Add(new DbEffectsRow(input[0], input[1], input[2]));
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
		        // For example, GetGenRow(rowIds.MANIACAL) reads Rows[3], the fourth row added. If
		        // only three rows exist, the error is logged and null is returned.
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
		public DbEffectsRow GetRow (rowIds in_RowID)
		{
		    DbEffectsRow result=null;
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
		public DbEffectsRow GetRow (string in_RowString)
		{
		    DbEffectsRow result=null;
		    try 	
		    {
		        // A name not in rowIds, such as "harden" in lower case, logs the error and returns
		        // null.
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
