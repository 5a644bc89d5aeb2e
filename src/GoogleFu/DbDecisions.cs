/*
 * Keeps a table of decision rows, each holding one boolean parsed from text, and finds rows by a
 * fixed set of identifiers. AddRowGeneric turns one input list into a row and appends it to Rows,
 * so a row's position is its identifier. Every GetRow and GetGenRow overload turns a rowIds value,
 * or a name parsed into one, into an index into Rows. A failed lookup logs an error and returns
 * null instead of throwing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace GoogleFu
{
	/// <summary>
	/// One story decision, holding its default value parsed from text.
	/// </summary>
	[System.Serializable]
	public class DbDecisionsRow : IGoogleFuRow {
		public bool _defaultval;
	 /*GFU_GENERATE BEGIN BODY*/
		public DbDecisionsRow(string __defaultval)
		{
			// If bool.TryParse rejects the text, the error is only logged and _defaultval stays
			// false, but the row is still created.
			bool resultdefaultval;
			if (bool.TryParse(__defaultval, out resultdefaultval))
			{
			    _defaultval = (bool)resultdefaultval;
			}
			else
			{
                Debug.LogError("Failed To Convert defaultval string: " + __defaultval + " to bool");
			}
		}
		public string GetStringData(string colID)
		{
			string theValue = string.Empty;

	        // Matching ignores case, so "DefaultVal" works, and any other column name yields an
	        // empty string.
	        switch (colID.ToLower())
	        {
	            case ("defaultval"):
	               theValue = this._defaultval.ToString();
	                break;
	            default:

	                break;
	        }
	
	        return theValue;		
		}
	}
	 /*GFU_GENERATE END*/
	
    public class DbDecisions : GoogleFuComponentBase, IGoogleFuDB
    {

 		/*GFU_GENERATE BEGIN HEADER*/
        public string[] rowNames = new string[]{"KILLED_SA","FRAY_NICE","CHAR_TRUST"};
        public enum rowIds
        {
KILLED_SA, FRAY_NICE, CHAR_TRUST	    }
 		/*GFU_GENERATE END*/

        public List<DbDecisionsRow> Rows = new List<DbDecisionsRow>();

        public override void AddRowGeneric(List<string> input)
        {
            Rows.Add(new DbDecisionsRow(input[0]));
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
		        // Enum.Parse is case-sensitive here and also takes a numeric string, so "1"
		        // selects Rows[1]. An index past the end throws ArgumentOutOfRangeException, which
		        // is a subclass of ArgumentException, so it is caught too and logged with this
		        // same message.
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
		public DbDecisionsRow GetRow (rowIds in_RowID)
		{
		    DbDecisionsRow result=null;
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
		public DbDecisionsRow GetRow (string in_RowString)
		{
		    DbDecisionsRow result=null;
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
