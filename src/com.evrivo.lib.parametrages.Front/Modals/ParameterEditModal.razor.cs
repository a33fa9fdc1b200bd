/*
 * Before saving, checks the entity's required fields, listed in HeaderData, against Data and
 * gathers one message per empty field. If any are empty, Send throws one exception carrying all
 * messages. Otherwise it builds form data from Data and sends it through
 * ParameterFrontService.AddOrUpdate.
 */
using com.evrivo.lib.parametrages.Commons.DataObjects;
using com.evrivo.lib.parametrages.Commons.Exceptions;
using com.evrivo.lib.parametrages.Commons.Interfaces;
using com.evrivo.lib.parametrages.Commons.ViewDatas;
using com.evrivo.lib.parametrages.Front.Components.Inputs;
using com.evrivo.lib.parametrages.Front.Services;
using Castle.Core.Internal;
using com.evrivo.lib.parametrages.Commons.Enum;
using Microsoft.AspNetCore.Components;
using com.evrivo.lib.parametrages.Commons.Handler;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace com.evrivo.lib.parametrages.Front.Modals
{
    public partial class ParameterEditModal<TEntity>
        where TEntity : class, IParametrable, new()
    {
        #region vars

        [Inject]
        private ParameterFrontService ParameterFrontService { get; set; }

        #endregion

        #region Public methods
        public async Task Send()
        {
            var errors = GetErrorsData();

            if (errors.Any())
            {
                // Every missing-field message goes into one exception, one message per line, so
                // all of them are reported together.
                throw new ParametrableFrontException(new ParametrableExceptionHandler()
                {
                    Type = EParameterExceptionType.WrongConfiguration,
                    Message = string.Join("\n", errors),
                    StackTrace = ""
                });
            }

            // Runs only when every required field holds a value.
            await ParameterFrontService.AddOrUpdate(ParametersFormData<TEntity>.Build(Data));
        }
        #endregion

        #region Private methods

        private List<string> GetErrorsData()
        {
            var reponse = new List<string>();

            // Only headers marked IsRequired are checked; any other field may stay empty.
            foreach (var header in HeaderData.EntityHeaders.Where(e => e.IsRequired))
            {
                var prop = Data.GetPropertyValue(header.PropertyName);

                // The check works on the string form of the value, so 0 or false ("0", "False")
                // count as filled, while null or "" fail.
                if (prop is null || prop.ToString().IsNullOrEmpty())
                {
                    reponse.Add("Le champ " + header.Name + " est requis.");
                }
            }

            return reponse;
        }

        #endregion
    }
}
