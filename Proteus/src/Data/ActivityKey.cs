namespace Proteus.Data
{
	/// <summary>
	/// Used as the key in dictionaries which
	/// keep track of the activities (tasks) for a particular document.
	/// </summary>
	public class ActivityKey
	{
		public string GroupKey { get; private set; }
		public int DataIndex { get; private set; }
		public string StringKey { get; set; }

		public ActivityKey(int pDataIndex, string pStringKey)
		{
			this.GroupKey = "";
			this.DataIndex = pDataIndex;
			this.StringKey = pStringKey;
		}

		public ActivityKey(string pGroupKey, int pDataIndex, string pStringKey)
		{
			// The group key "<blank>" is stored as an empty string, so keys built with either
			// constructor compare equal when there is no group.
			if (pGroupKey == "<blank>")
				pGroupKey = "";
			this.GroupKey = pGroupKey;
			this.DataIndex = pDataIndex;
			this.StringKey = pStringKey;
		}

		public override bool Equals(object obj)
		{
			ActivityKey objKey;
			objKey = (ActivityKey)obj;
			return this.GroupKey == objKey.GroupKey && this.DataIndex == objKey.DataIndex && this.StringKey == objKey.StringKey;
		}

		public override int GetHashCode()
		{
			// Keys that are equal under Equals build the same string and so the same hash; e.g.
			// "A", 2, "B" gives "A2B" = 65 + (50 + 256) + (66 + 512) = 949.
			string combinedString = this.GroupKey + this.DataIndex + this.StringKey;
			int hash = 0;
			int positionToMultiplyByTheValueOfTheLetter = 0;

			for (int i = 0; i < combinedString.Length; i++)			// (like a crude CRC algorithm)
			{
				hash = hash + combinedString[i] + ((positionToMultiplyByTheValueOfTheLetter++) * 256);
			}
			return hash;
		}
	}
}
