/*
 * Policy document for one product version that holds three workflow rule lists, an optional
 * channel and a notification mute time. Its data-annotation attributes make up the validation that
 * a policy must pass. Newtonsoft.Json maps each property to a camelCase key and converts the
 * version to and from a string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using CertifiedVersionEngine.DataModel.Enums;
using CertifiedVersionEngine.DataModel.Utils;
using CertifiedVersionEngine.DataModel.Validators;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using RulesEngine.Models;
using Action = CertifiedVersionEngine.DataModel.Enums.Action;

namespace CertifiedVersionEngine.DataModel.HttpApi
{
    public class Policy : Document
    {
        /// <summary>
        /// Must match Constants.GuidRegEx, so only a lowercase, hyphenated, unbraced GUID passes.
        /// An uppercase or braced id fails with ProductIdRegExErrorMessage.
        /// </summary>
        [Required]
        [RegularExpression(Constants.GuidRegEx, ErrorMessage = Constants.ProductIdRegExErrorMessage)]
        [JsonProperty(PropertyName = "productId")]
        public string ProductId { get; set; }

        [Required]
        [JsonProperty(PropertyName = "productName")]
        public string ProductName { get; set; }

        [Required]
        [ValidateVersion(NumberOfParts = 3)]
        [JsonProperty(PropertyName = "productVersion")]
        [JsonConverter(typeof(VersionConverter))]
        public Version ProductVersion { get; set; }

        /// <summary>
        /// The only required rule list. Duplicate rule uuids inside it are reported with
        /// PolicyRuleUuidErrorMessage.
        /// </summary>
        [Required]
        [ValidateOperatingSystemPolicy]
        [ValidateCollection]
        [ValidateDistinctRuleUuid(ErrorMessage = Constants.PolicyRuleUuidErrorMessage)]
        [JsonProperty(PropertyName = "operatingSystemPolicy")]
        public IEnumerable<WorkflowRules> OperatingSystemPolicy { get; set; }

        /// <summary>
        /// Unlike the operating system list, this list has no Required attribute, so it may be
        /// absent from the JSON.
        /// </summary>
        [ValidateDatabaseServerPolicy]
        [ValidateCollection]
        [JsonProperty(PropertyName = "databaseServerPolicy")]
        [ValidateDistinctRuleUuid(ErrorMessage = Constants.PolicyRuleUuidErrorMessage)]
        public IEnumerable<WorkflowRules> DatabaseServerPolicy { get; set; }

        [ValidateDatabaseClientPolicy]
        [ValidateCollection]
        [JsonProperty(PropertyName = "databaseClientPolicy")]
        [ValidateDistinctRuleUuid(ErrorMessage = Constants.PolicyRuleUuidErrorMessage)]
        public IEnumerable<WorkflowRules> DatabaseClientPolicy { get; set; }

        [ExcludeFromCodeCoverage]
        [JsonProperty(PropertyName = "channel")]
        public Channel? Channel { get; set; }
        
        /// <summary>
        /// When the JSON omits this key, DefaultValueHandling.Populate fills in 2592000 seconds,
        /// which is 30 days (2592000 / 86400).
        /// </summary>
        [Required]
        [DefaultValue(2592000)]
        [JsonProperty(PropertyName = "notificationMuteTimeInSeconds", DefaultValueHandling = DefaultValueHandling.Populate)]
        public int NotificationMuteTimeInSeconds { get; set; }
    }
}
