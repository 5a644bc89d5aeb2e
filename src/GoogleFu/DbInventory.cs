/*
 * Holds the inventory item table, where each row keeps six text columns and a buy price parsed to
 * an integer, and rows are found by the 33 rowIds names. AddRowGeneric reads seven entries per
 * input list and appends a row, so each row's position in Rows is the index its rowIds value casts
 * to. Adding rows in another order makes GetRow return a different row, and after Clear every
 * lookup logs and returns null until Rows is refilled. The indexer, GetStringDataByIndex and
 * ToString share the constructor's column order.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace GoogleFu
{	
	[System.Serializable]
	public class DbInventoryRow : IGoogleFuRow {
		public string _name;
		public string _description;
		public string _category;
		public string _prefab;
		public int _buy;
		public string _image;
		public string _ingredienttype;
	 /*GFU_GENERATE BEGIN BODY*/
		public DbInventoryRow(string __name
											, string __description
											, string __category
											, string __prefab
											, string __buy
											, string __image
											, string __ingredienttype )
		{
			_name = __name;
			_description = __description;
			_category = __category;
			_prefab = __prefab;
			// int.TryParse uses the current culture and rejects decimals, empty text and values
			// beyond Int32. For example, "25" gives 25, while "25.5" leaves _buy at 0 and only
			// logs the error.
			int resultbuy;
			if (int.TryParse(__buy, out resultbuy))
			{
			    _buy = (int)resultbuy;
			}
			else
			{
                Debug.LogError("Failed To Convert buy string: " + __buy + " to int");
			}
			_image = __image;
			_ingredienttype = __ingredienttype;
		}
		public int Length
		{
			get
			{
				return 7;
			}
		}
        public string this[int i]
        {
            get
            {
                return GetStringDataByIndex(i);
            }
        }
		
		/// <summary>
		/// Positions follow the constructor's parameter order, so index 4 is the buy price rendered
		/// back to text, and index 7 or more gives an empty string.
		/// </summary>
		public string GetStringDataByIndex(int index)
		{
		    string theValue = string.Empty;
					
	        switch (index)
	        {
	            case (0):
	               theValue = this._name.ToString();
	                break;
	            case (1):
	               theValue = this._description.ToString();
	                break;
	            case (2):
	               theValue = this._category.ToString();
	                break;
	            case (3):
	               theValue = this._prefab.ToString();
	                break;
	            case (4):
	               theValue = this._buy.ToString();
	                break;
	            case (5):
	               theValue = this._image.ToString();
	                break;
	            case (6):
	               theValue = this._ingredienttype.ToString();
	                break;
	            default:

	                break;
	        }
	        return theValue;
		}
		
		public string GetStringData(string colID)
		{
			string theValue = string.Empty;

	        // Column names are lowered before matching, so "IngredientType" reaches the
	        // ingredienttype case, and an unknown name returns an empty string.
	        switch (colID.ToLower())
	        {
	            case ("name"):
	               theValue = this._name.ToString();
	                break;
	            case ("description"):
	               theValue = this._description.ToString();
	                break;
	            case ("category"):
	               theValue = this._category.ToString();
	                break;
	            case ("prefab"):
	               theValue = this._prefab.ToString();
	                break;
	            case ("buy"):
	               theValue = this._buy.ToString();
	                break;
	            case ("image"):
	               theValue = this._image.ToString();
	                break;
	            case ("ingredienttype"):
	               theValue = this._ingredienttype.ToString();
	                break;
	            default:

	                break;
	        }
	
	        return theValue;		
		}
		
		public override string ToString()
        {
            string result = string.Empty;
			result += "{name : " + _name.ToString() + "} ";
			result += "{description : " + _description.ToString() + "} ";
			result += "{category : " + _category.ToString() + "} ";
			result += "{prefab : " + _prefab.ToString() + "} ";
			result += "{buy : " + _buy.ToString() + "} ";
			result += "{image : " + _image.ToString() + "} ";
			result += "{ingredienttype : " + _ingredienttype.ToString() + "} ";
            return result;
        }
	}
	 /*GFU_GENERATE END*/
	
    public class DbInventory : GoogleFuComponentBase, IGoogleFuDB
    {

 		/*GFU_GENERATE BEGIN HEADER*/
        public string[] rowNames = new string[]{"DRAGON_CLOTH","SPIDER_SILK","FIRE_RUNE","KNIGHT_EMBLEM","GRAT_TAIL","MAGE_FEATHER","ABYSS_MIRROR","NIGHTMARE_CATCHER","SOULASS","GOLD","BLOODTHORN","HANGMANS_VINE","RUBY","COAL","IRON_BAR","SERAPH_CRYSTAL","GRAT_HIDE","MEAT","SPINVEIL","SERAPHIM_VIAL","MIRROR_SHARD","LEGENDARY_CHEESE","MOP_BUCKET","ROSE_RED","SERAPHIM_BREW","SPIDERS_VENOM","GLOWSHROOM","SERAPH_SHARD","SERAPH_CONCENTRATE","SERAPH_GUIDE","GARRISON_FOOD_SHORTAGE","NOTICE_RELOCATION","NOTICE_HAVEN"};
        /// <summary>
        /// These values are positions in Rows: DRAGON_CLOTH is 0 and GOLD is 9, so GOLD refers to
        /// the tenth row added. The rowNames array lists the same 33 names in the same order.
        /// </summary>
        public enum rowIds
        {
DRAGON_CLOTH, SPIDER_SILK, FIRE_RUNE, KNIGHT_EMBLEM, GRAT_TAIL, MAGE_FEATHER, ABYSS_MIRROR, NIGHTMARE_CATCHER, SOULASS, GOLD, BLOODTHORN, HANGMANS_VINE, RUBY, COAL, IRON_BAR, SERAPH_CRYSTAL, GRAT_HIDE, MEAT, SPINVEIL, SERAPHIM_VIAL, MIRROR_SHARD, LEGENDARY_CHEESE, MOP_BUCKET, ROSE_RED, SERAPHIM_BREW, SPIDERS_VENOM, GLOWSHROOM, SERAPH_SHARD, SERAPH_CONCENTRATE, SERAPH_GUIDE, GARRISON_FOOD_SHORTAGE, NOTICE_RELOCATION, NOTICE_HAVEN	    }
 		/*GFU_GENERATE END*/

        public List<DbInventoryRow> Rows = new List<DbInventoryRow>();

        public override void AddRowGeneric(List<string> input)
        {
            // The list must hold at least seven entries in the order name, description, category,
            // prefab, buy, image, ingredienttype. A shorter list throws
            // ArgumentOutOfRangeException here.
            Rows.Add(new DbInventoryRow(input[0], input[1], input[2], input[3], input[4], input[5], input[6]));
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
		        // Both an unknown name and an index beyond Rows end up in this catch, since
		        // ArgumentOutOfRangeException derives from ArgumentException. Either way the
		        // result is null.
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
		public DbInventoryRow GetRow (rowIds in_RowID)
		{
		    DbInventoryRow result=null;
		    try
		    {
		        // The typed lookup skips name parsing, so only an index beyond the rows added can
		        // fail, and that logs the error and returns null.
		        result = Rows[(int)in_RowID];
		    }
		    catch (System.ArgumentOutOfRangeException e)
		    {
		        Debug.LogError(in_RowID + " not found: " + e.Message);
		    }
		    return result;
		}
		public DbInventoryRow GetRow (string in_RowString)
		{
		    DbInventoryRow result=null;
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
