namespace Equipment {
	//Key and value pair
	public class KeyValue {
		public string key;
		/// <summary>
		/// A fraction is displayed as a percentage by EquipmentStatsOutput.
		/// </summary>
		public float val;
	}

	//Key and description pair
	public class KeyDesc {
		public string key; //Name only (HP, MP, AP)
		public string desc; //With calculation; e.g. HP (+234)
	}
}
