/*
 * Holds the inventory category table, where each row keeps a name and two flags parsed from text,
 * and finds rows by the seven rowIds names. AddRowGeneric appends rows in input order, and lookups
 * cast a rowIds value to a list index, so that order must match the enum. Lookups that miss log an
 * error and return null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace GoogleFu
{	
	[System.Serializable]
	public class DbInventoryCategoriesRow : IGoogleFuRow {
		public string _name;
		public bool _visible;
		public bool _sell;
	 /*GFU_GENERATE BEGIN BODY*/
		public DbInventoryCategoriesRow(string __name
											, string __visible
											, string __sell )
		{
			_name = __name;
			// Each flag is parsed on its own. A bad visible value is logged and left false, yet
			// sell is still parsed, so one malformed cell does not block the other.
			bool resultvisible;
			if (bool.TryParse(__visible, out resultvisible))
			{
			    _visible = (bool)resultvisible;
			}
			else
			{
                Debug.LogError("Failed To Convert visible string: " + __visible + " to bool");
			}
			bool resultsell;
			if (bool.TryParse(__sell, out resultsell))
			{
			    _sell = (bool)resultsell;
			}
			else
			{
                Debug.LogError("Failed To Convert sell string: " + __sell + " to bool");
			}
		}
		/// <summary>
		/// There are three columns, matching indexes 0 to 2, and the flags come back as "True" or
		/// "False" from bool.ToString.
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
					
	        switch (index)
	        {
	            case (0):
	               theValue = this._name.ToString();
	                break;
	            case (1):
	               theValue = this._visible.ToString();
	                break;
	            case (2):
	               theValue = this._sell.ToString();
	                break;
	            default:

	                break;
	        }
	        return theValue;
		}
		
		public string GetStringData(string colID)
		{
			string theValue = string.Empty;

	        // The column name is matched without regard to case, and unknown names return an empty
	        // string.
	        switch (colID.ToLower())
	        {
	            case ("name"):
	               theValue = this._name.ToString();
	                break;
	            case ("visible"):
	               theValue = this._visible.ToString();
	                break;
	            case ("sell"):
	               theValue = this._sell.ToString();
	                break;
	            default:

	                break;
	        }
	
	        return theValue;		
		}
		
		/// <summary>
		/// For a row named Quest that is visible and not for sale, this returns "{name : Quest}
		/// {visible : True} {sell : False} ".
		/// </summary>
		public override string ToString()
        {
            string result = string.Empty;
			result += "{name : " + _name.ToString() + "} ";
			result += "{visible : " + _visible.ToString() + "} ";
			result += "{sell : " + _sell.ToString() + "} ";
            return result;
        }
	}
	 /*GFU_GENERATE END*/
	
    public class DbInventoryCategories : GoogleFuComponentBase, IGoogleFuDB
    {

 		/*GFU_GENERATE BEGIN HEADER*/
        public string[] rowNames = new string[]{"INGREDIENTS","MATERIALS","QUEST","MISC","HIDDEN","EQUIPMENT","POTION_RECIPE"};
        /// <summary>
        /// INGREDIENTS maps to Rows[0] and POTION_RECIPE maps to Rows[6].
        /// </summary>
        public enum rowIds
        {
INGREDIENTS, MATERIALS, QUEST, MISC, HIDDEN, EQUIPMENT, POTION_RECIPE	    }
 		/*GFU_GENERATE END*/

        public List<DbInventoryCategoriesRow> Rows = new List<DbInventoryCategoriesRow>();

        public override void AddRowGeneric(List<string> input)
        {
            // Needs at least three entries, ordered name, visible, sell. A shorter list throws
            // ArgumentOutOfRangeException.
            Rows.Add(new DbInventoryCategoriesRow(input[0], input[1], input[2]));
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
		        // A string naming no rowIds member, or one whose index is past the rows added, is
		        // logged and yields null.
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
		public DbInventoryCategoriesRow GetRow (rowIds in_RowID)
		{
		    DbInventoryCategoriesRow result=null;
		    try
		    {
		        // GetRow(rowIds.HIDDEN) reads Rows[4]. With four or fewer rows the indexer throws,
		        // the error is logged and null is returned.
		        result = Rows[(int)in_RowID];
		    }
		    catch (System.ArgumentOutOfRangeException e)
		    {
		        Debug.LogError(in_RowID + " not found: " + e.Message);
		    }
		    return result;
		}
		public DbInventoryCategoriesRow GetRow (string in_RowString)
		{
		    DbInventoryCategoriesRow result=null;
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
