/*
 * Carries one result record; only Result, Message, TimeStamp and SrcPrg are serialized by
 * Newtonsoft.Json, under the names RESULT, MESSAGE, TIME_STAMP and SRC_PRG.
 */
namespace lanviNix
{
	public class MedihomeResult
	{
		private MedihomeResultType _ResultType;
		private int _MharAuto;
		private string _Result;
		private string _Message;
		private string _TimeStamp;
		private string _SrcPrg;

		public MedihomeResult()
		{

		}

		/// <summary>
		/// JsonIgnore keeps ResultType and MharAuto out of JSON output, and deserialization leaves
		/// them at their defaults.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public MedihomeResultType ResultType { get => _ResultType; set => _ResultType = value; }
		[Newtonsoft.Json.JsonIgnore]
		public int MharAuto { get => _MharAuto; set => _MharAuto = value; }
		[Newtonsoft.Json.JsonProperty("RESULT")]
		public string Result { get => _Result; set => _Result = value; }
		[Newtonsoft.Json.JsonProperty("MESSAGE")]
		public string Message { get => _Message; set => _Message = value; }
		[Newtonsoft.Json.JsonProperty("TIME_STAMP")]
		public string TimeStamp { get => _TimeStamp; set => _TimeStamp = value; }
		[Newtonsoft.Json.JsonProperty("SRC_PRG")]
		public string SrcPrg { get => _SrcPrg; set => _SrcPrg = value; }
	}
}
