namespace com.galdalor.pelnevan.synergy.pluginAPI
{
    public class MyPortfolioNote : MyPortfolioAnnotation
	{
		internal const string XML_TAG_NAME = "Note";

		public MyPortfolioNote(MyPortfolioNode nodeParent) : base(nodeParent, MyPortfolioNote.XML_TAG_NAME, 32)
		{
		}

		[System.Runtime.CompilerServices.IndexerName("isValidParent")]
		public override bool this[MyPortfolioNode destParentNode]
		{
			get
			{
				// Notes may sit only under a folder or a solution.
				if ((destParentNode is MyPortfolioFolder) || (destParentNode is MyPortfolioSolution))
				{
					return true;
				}
				return false;
			}
		}

		internal override void initFromXML(System.Xml.XmlNode xmlSourceNode)
		{
			base.initFromXML(xmlSourceNode);
			// An empty note text is filled from the label before the length check.
			if (TextData.Length <= 0)
			{
				TextData = Label;
			}
			// A label over 50 characters that equals the note text is cut to 50 plus "...", so a
			// 60-character note shows as 53.
			if (Label.Length > 50 && string.CompareOrdinal(TextData, Label) == 0)
			{
				// Original note format was to have a 50 character note on the node where the node label length was truncated.
				Label = Label.Substring(0, 50) + "...";
			}
		}

	}

}
