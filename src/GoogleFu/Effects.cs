/*
 * Holds an effect table with three text columns (prefab, title and description) and the five
 * rowIds names HARDEN to BURNING. Each input list passed to AddRowGeneric becomes one row appended
 * to Rows. Lookups treat a row's position as its id, so rows must arrive in rowIds order. Reads by
 * index or by column name return text, and give an empty string for any column outside the three.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace GoogleFu
{	
	[System.Serializable]
	public class EffectsRow : IGoogleFuRow {
		public string _prefab;
		public string _title;
		public string _description;
	 /*GFU_GENERATE BEGIN BODY*/
		public EffectsRow(string __prefab
											, string __title
											, string __description )
		{
			// Strings are stored as given with no parsing, so this constructor logs nothing.
			_prefab = __prefab;
			_title = __title;
			_description = __description;
		}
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
					
	        // Index 0 is prefab, 1 is title and 2 is description; other indexes return an empty
	        // string.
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

	        // Lowering the name first lets "Title" and "TITLE" both match.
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
		/// The output looks like "{prefab : X} {title : Y} {description : Z} ", with a trailing
		/// space.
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
	
    public class Effects : GoogleFuComponentBase, IGoogleFuDB
    {

 		/*GFU_GENERATE BEGIN HEADER*/
        public string[] rowNames = new string[]{"HARDEN","CUNNING","STILL_STANDING","MANIACAL","BURNING"};
        /// <summary>
        /// HARDEN is index 0 in Rows, and the ids run through BURNING at index 4.
        /// </summary>
        public enum rowIds
        {
HARDEN, CUNNING, STILL_STANDING, MANIACAL, BURNING	    }
 		/*GFU_GENERATE END*/

        public List<EffectsRow> Rows = new List<EffectsRow>();

        public override void AddRowGeneric(List<string> input)
        {
            // A list shorter than three entries throws ArgumentOutOfRangeException, which is not
            // caught.
            Rows.Add(new EffectsRow(input[0], input[1], input[2]));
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
		        // Parsing is case-sensitive, and a numeric string like "2" is accepted and selects
		        // Rows[2].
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
		public EffectsRow GetRow (rowIds in_RowID)
		{
		    EffectsRow result=null;
		    try
		    {
		        // With fewer rows than the id's index the indexer throws; the error is logged and
		        // null is returned.
		        result = Rows[(int)in_RowID];
		    }
		    catch (System.ArgumentOutOfRangeException e)
		    {
		        Debug.LogError(in_RowID + " not found: " + e.Message);
		    }
		    return result;
		}
		public EffectsRow GetRow (string in_RowString)
		{
		    EffectsRow result=null;
		    try 	
		    {
		        // "STILL_STANDING" gives Rows[2], while "Still_Standing" fails to parse, logs the
		        // error and returns null.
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
