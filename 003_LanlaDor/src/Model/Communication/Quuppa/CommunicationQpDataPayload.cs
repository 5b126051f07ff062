/*
 * Wraps a list of tags, each with an id and a list of data strings paired with timestamps, and
 * moves it to and from JSON with Newtonsoft.Json. fromJson deserializes a RespDatas object and
 * swaps it in through copy, while toJson serializes respDatas alone.
 */
using System;
using System.Collections.Generic;
using SyvoMex.Log;
using SyvoMex.Interfaces;
using Newtonsoft.Json;
using JalnotorTagClassLibrary.JalnotorTags.Common.Json;

namespace LanlaDor.Model.Communication.Quuppa
{
    public class CommunicationQpDataPayload : IJson, ICloneable
	{
		public static readonly string KEY_DATA = "data";
		public static readonly string KEY_DATA_TS = "dataTS";
		
		public RespDatas respDatas = new RespDatas();

        public CommunicationQpDataPayload()
        {
            respDatas.tags = new List<TagDatas>();
        }
		
		/// <summary>
		/// The new object gets its own RespDatas but shares the source's tag list, so edits to that
		/// list show in both objects.
		/// </summary>
		public CommunicationQpDataPayload(CommunicationQpDataPayload commQp)
		{
			respDatas.tags = commQp.respDatas.tags;
		}
		
		public bool fromJson(string json)
        {
			try
			{
				CommunicationQpDataPayload.RespDatas jsonObj = JsonConvert.DeserializeObject <RespDatas>(json);
				// On a parse exception this line is skipped: the error is logged, respDatas stays
				// unchanged and false is returned.
				copy(jsonObj);
				return true;
			}
			catch (Exception e)
			{	
				LoggerHandler.getInstance().Logger.add(new LogItem(e));
				
			}
			return false;
        }
		
        public string toJson()
        {
            // Null properties are omitted, so a null tags list gives "{}".
            return JsonConvert.SerializeObject(respDatas, Formatting.None,
                new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                });
        }
		
        public void copy(CommunicationQpDataPayload.RespDatas datas)
        {
			respDatas = datas;
        }
		
        public object Clone()
        {
            // A shallow copy, so the clone and the original share the same RespDatas object.
            return this.MemberwiseClone();
        }
		
        public class PayloadData
        {
			public string data { get; set; }
			public long dataTS { get; set; }

            public PayloadData()
            {
            }
        }
		
		public class TagDatas
		{
			public string id {get;set;}
			public List<PayloadData> payloadData { get; set; }
		}
		
		public class RespDatas 
		{
			public List<TagDatas> tags { get; set; }

			public RespDatas()
			{
			}
		}
	}
}
