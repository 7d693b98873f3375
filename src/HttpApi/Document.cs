/*
 * Abstract base for stored documents that gives each one a string id, optional creation and
 * modification times, a revision number and a parent id, all under camelCase JSON names.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;

namespace CertifiedVersionEngine.DataModel.HttpApi
{
    public abstract class Document
    {
        /// <summary>
        /// A new instance gets a random GUID id and revision 1. Newtonsoft.Json calls this
        /// constructor and then sets only the properties present in the JSON, so omitted id or
        /// revision keep these values.
        /// </summary>
        protected Document()
        {
            Id = Guid.NewGuid().ToString();
            Revision = 1;
            ParentId = null;
        }

        [JsonProperty(PropertyName = "id")]
        [ExcludeFromCodeCoverage]
        public string Id { get; set; }

        [JsonProperty(PropertyName = "creationDate")]
        [ExcludeFromCodeCoverage]
        public DateTime? CreationDate { get; set; }

        [JsonProperty(PropertyName = "modifiedDate")]
        [ExcludeFromCodeCoverage]
        public DateTime? ModifiedDate { get; set; }

        [JsonProperty(PropertyName = "revision")]
        [ExcludeFromCodeCoverage]
        public uint? Revision { get; set; }

        [JsonProperty(PropertyName = "parentId")]
        [ExcludeFromCodeCoverage]
        public string ParentId { get; set; }
    }
}
