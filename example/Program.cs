/*
 * Reads a policy file, checks it with DataAnnotations and stops with exit code 1 after printing
 * every error, then runs the policy's workflows on an input file for the license given on the
 * command line. The operating system workflows are joined with the optional database server and
 * client workflows into one array. That array both builds the engine and drives the loop that
 * executes each workflow by name. Every rule result is printed as passed or failed. A failed rule
 * also shows the action's exception, its serialized output, or "none".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CertifiedVersionEngine.DataModel.Enums;
using CertifiedVersionEngine.DataModel.HttpApi;
using CertifiedVersionEngine.DataModel.RulesEngine.Actions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using RulesEngine.Actions;
using RulesEngine.Models;

namespace CertifiedVersionEngine.Example
{
    /// <summary>
    /// Validates a policy, then runs its workflows on an input with PolicyFailAction for a license.
    /// Usage: policy.json input.json licenseModel licenseType
    /// </summary>
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            var policy = JsonConvert.DeserializeObject<Policy>(File.ReadAllText(args[0]));
            var results = new List<ValidationResult>();
            if (!Validator.TryValidateObject(policy, new ValidationContext(policy), results, validateAllProperties: true))
            {
                results.ForEach(x => Console.WriteLine(x.ErrorMessage));
                return 1;
            }

            // Wrapping the raw argument as a JSON string literal lets Json.NET parse it with the
            // same enum rules that read license values from policy JSON.
            var licenseModel = JsonConvert.DeserializeObject<LicenseModel>(JsonConvert.ToString(args[2]));
            var licenseType = JsonConvert.DeserializeObject<LicenseType>(JsonConvert.ToString(args[3]));
            var workflows = policy.OperatingSystemPolicy
                                  .Concat(policy.DatabaseServerPolicy ?? Enumerable.Empty<WorkflowRules>())
                                  .Concat(policy.DatabaseClientPolicy ?? Enumerable.Empty<WorkflowRules>())
                                  .ToArray();
            // The factory captures this run's license, so each PolicyFail action the engine
            // creates chooses a procedure for it.
            var settings = new ReSettings
            {
                CustomActions = new Dictionary<string, Func<ActionBase>>
                {
                    { PolicyFailAction.GetActionName(), () => new PolicyFailAction(licenseModel, licenseType) },
                },
            };
            var engine = new RulesEngine.RulesEngine(workflows, settings);
            // ExpandoObjectConverter turns the JSON into dynamic objects whose members rule
            // expressions can reach, such as input1.MajorVersionNumber.
            var input = JsonConvert.DeserializeObject<ExpandoObject>(File.ReadAllText(args[1]), new ExpandoObjectConverter());

            foreach (var workflow in workflows)
            {
                foreach (var result in await engine.ExecuteAllRulesAsync(workflow.WorkflowName, input))
                {
                    var line = $"{workflow.WorkflowName} {result.Rule.RuleName}: {(result.IsSuccess ? "passed" : "failed")}";
                    if (!result.IsSuccess)
                    {
                        // For PolicyFail this is the chosen PolicyProcedure, or null when no
                        // procedure fits, which prints as "none".
                        var output = result.ActionResult?.Output;
                        line += " " + (result.ActionResult?.Exception?.ToString() ??
                                       (output == null ? "none" : JsonConvert.SerializeObject(output)));
                    }

                    Console.WriteLine(line);
                }
            }

            return 0;
        }
    }
}
