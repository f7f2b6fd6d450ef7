using System;
using System.Collections;
using System.IO;

using Citect.TrendProperties;

namespace TrendConverter
{
	/// <summary>
	/// One field of the project's compiled trend database
	/// </summary>
	public class RDBFieldInfo
	{
		private string tag;

		public RDBFieldInfo(string fieldTag)
		{
			tag = fieldTag;
		}

		public string Tag
		{
			get { return tag; }
		}
	}

	/// <summary>
	/// One TREND record of the project's compiled trend database, its values by field tag
	/// </summary>
	public class RDBRecord
	{
		private Hashtable values = new Hashtable();

		public object this[string tag]
		{
			get { return values[tag]; }
			set { values[tag] = value; }
		}
	}

	/// <summary>
	/// Reads the TREND records of the project
	/// </summary>
	static class DoTasks
	{
		// decides if a TREND record is one to work on
		public delegate bool IWantThisRecord(ref RDBRecord record, ref RDBFieldInfo[] fields, ref Properties props);

		/// <summary>
		/// The Properties of each TREND record in the project's _trend.rdb that whichTrend wants
		/// </summary>
		/// <returns></returns>
		public static ArrayList GetTrendRdb(Program.MySettings settings, IWantThisRecord whichTrend)
		{
			ArrayList trends = new ArrayList();
			try
			{
				// comma separated: the field tags, then a line each TREND record
				using (StreamReader sr = new StreamReader(settings.projectDir + "\\_trend.rdb"))
				{
					RDBFieldInfo[] fields = Array.ConvertAll(sr.ReadLine().Split(','), tag => new RDBFieldInfo(tag.Trim()));
					while (sr.ReadLine() is string line)
					{
						if (line.Trim().Length == 0)
							continue;
						string[] values = line.Split(',');
						RDBRecord record = new RDBRecord();
						Properties props = new Properties();
						for (int index = 0; index < fields.Length; index++)
						{
							string tag = fields[index].Tag;
							string value = index < values.Length ? values[index].Trim() : "";
							record[tag] = value;
							// the trend files are under the data directory
							if (tag == "FILENAME" && value.StartsWith("[DATA]:"))
								value = settings.dataDir + "\\" + value.Substring("[DATA]:".Length);
							props.SetProp(index, tag, value, tag == "NAME" || tag == "FILENAME");
						}
						if (whichTrend(ref record, ref fields, ref props))
							trends.Add(props);
					}
				}
			}
			catch {	/* no trend database, so no trends */ }
			return trends;
		}

		/// <summary>
		/// A new Properties with the same entries in the same order
		/// </summary>
		/// <returns></returns>
		public static Properties CloneTrendRdb(Properties old)
		{
			Properties props = new Properties();
			for (int index = 0; index < old.ItemCount(); index++)
				props.SetProp(index, old.ReadName(index), old.ReadValue(index), old.ReadRequired(index));
			return props;
		}
	}
}
