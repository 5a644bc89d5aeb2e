/*
 * Defines one inventory row with seven columns: five kept as text, and the buy and sell prices
 * parsed from text to integers. The constructor fills every field once. The indexer,
 * GetStringDataByIndex, GetStringData and ToString all read the fields back as text over the same
 * seven columns, name through image.
 */
using UnityEngine;
using System;

namespace GoogleFu
{	
	[System.Serializable]
	public class InventoryRow : IGoogleFuRow {
		public string _name;
		public string _description;
		public string _category;
		public string _stats;
		public int _buy;
		public int _sell;
		public string _image;
	 /*GFU_GENERATE BEGIN BODY*/
		public InventoryRow(string __name
											, string __description
											, string __category
											, string __stats
											, string __buy
											, string __sell
											, string __image )
		{
			_name = __name;
			_description = __description;
			_category = __category;
			_stats = __stats;
			// Values that int.TryParse rejects, such as "", "9.99" or numbers past Int32, are
			// logged and leave _buy at 0.
			int resultbuy;
			if (int.TryParse(__buy, out resultbuy))
			{
			    _buy = (int)resultbuy;
			}
			else
			{
                Debug.LogError("Failed To Convert buy string: " + __buy + " to int");
			}
			// The sell price is parsed independently, so a bad buy value does not stop sell from
			// being set.
			int resultsell;
			if (int.TryParse(__sell, out resultsell))
			{
			    _sell = (int)resultsell;
			}
			else
			{
                Debug.LogError("Failed To Convert sell string: " + __sell + " to int");
			}
			_image = __image;
		}
		/// <summary>
		/// There are seven columns, matching the indexes 0 to 6 that GetStringDataByIndex answers.
		/// </summary>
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
		/// Index 3 returns the stats text, and indexes 4 and 5 return the prices as text. Anything
		/// outside 0 to 6 returns an empty string.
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
	               theValue = this._stats.ToString();
	                break;
	            case (4):
	               theValue = this._buy.ToString();
	                break;
	            case (5):
	               theValue = this._sell.ToString();
	                break;
	            case (6):
	               theValue = this._image.ToString();
	                break;
	            default:

	                break;
	        }
	        return theValue;
		}
		
		public string GetStringData(string colID)
		{
			string theValue = string.Empty;

	        // The lowered name is matched against the seven column names, and an unknown name
	        // yields an empty string.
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
	            case ("stats"):
	               theValue = this._stats.ToString();
	                break;
	            case ("buy"):
	               theValue = this._buy.ToString();
	                break;
	            case ("sell"):
	               theValue = this._sell.ToString();
	                break;
	            case ("image"):
	               theValue = this._image.ToString();
	                break;
	            default:

	                break;
	        }
	
	        return theValue;		
		}
		
		/// <summary>
		/// For buy 10 and sell 4, the price parts read "{buy : 10} {sell : 4} ", with each group
		/// followed by a space.
		/// </summary>
		public override string ToString()
        {
            string result = string.Empty;
			result += "{name : " + _name.ToString() + "} ";
			result += "{description : " + _description.ToString() + "} ";
			result += "{category : " + _category.ToString() + "} ";
			result += "{stats : " + _stats.ToString() + "} ";
			result += "{buy : " + _buy.ToString() + "} ";
			result += "{sell : " + _sell.ToString() + "} ";
			result += "{image : " + _image.ToString() + "} ";
            return result;
        }
	}
	 /*GFU_GENERATE END*/
}
