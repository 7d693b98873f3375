/*
 * Body holding a single channel. The enum is nullable so that Required can reject a missing or
 * null value.
 */
using System.ComponentModel.DataAnnotations;
using CertifiedVersionEngine.DataModel.Enums;
using Newtonsoft.Json;

namespace CertifiedVersionEngine.DataModel.HttpApi
{
    public class PolicyChannel
    {
        [Required]
        [JsonProperty(PropertyName = "channel")]
        public Channel? Channel { get; set; }
    }
}
