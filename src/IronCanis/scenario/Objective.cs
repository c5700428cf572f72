/*
 * Plain serializable record for one scenario objective, written to and read from JSON under the
 * key given by each JsonName attribute.
 */
using System;
using JsonFx.Json;
using IronCanis.data;

namespace IronCanis.scenario
{
    [Serializable]
    public class Objective
    {
        [JsonName("id")]
        public int id;
        [JsonName("locStr")]
        public string locStr;
        [JsonName("current")]
        public int current;
        [JsonName("max")]
        public int max;
        [JsonName("area")]
        public IronNodeIndex area = IronNodeIndex.None;
    }
}
