/*
 * Code-behind for a Blazor component that pairs a primary entity type with a secondary (child)
 * entity type. On initialization it asks the injected service for the primary type's header data.
 * It then looks up the secondary type's full name in that data's child map to find the linking
 * property name. A missing link raises a business error, which is caught and kept on the
 * component. When the primary changes, the secondary parameter is reloaded before the Change
 * callback is raised.
 */
using Microsoft.AspNetCore.Components;
using com.evrivo.lib.parametrages.Commons.Interfaces;
using com.evrivo.lib.parametrages.Front.Services;
using com.evrivo.lib.parametrages.Commons.Exceptions;
using System.Diagnostics;
using System.Threading.Tasks;
using com.evrivo.lib.parametrages.Commons.Handler;
using com.evrivo.lib.parametrages.Commons.Enum;
using com.evrivo.lib.parametrages.Commons.ViewDatas;

namespace com.evrivo.lib.parametrages.Front.Components
{
    public partial class ParameterHierarchy <TPrimaryEntity, TSecondaryEntity> 
        where TPrimaryEntity : class, IParametrable, new()
        where TSecondaryEntity : class, IParametrable, new()
    {
        [Parameter] public string Class { get; set; } = "";
        [Parameter] public string Height { get; set; } = "100%";
        [Parameter] public string Width { get; set; } = "100%";
        [Parameter] public string PrimaryEntityName { get; set; } = "";
        [Parameter] public string SecondaryEntityName { get; set; } = "";
        [Parameter] public string ControllerURL { get; set; }
        [Parameter] public EventCallback Change { get; set; }
        [Inject] private ParameterFrontService ParameterFrontService { get; set; }
        private TPrimaryEntity _selectedEntity { get; set; }
        private Parameter<TSecondaryEntity> _secondaryParameter { get; set; }


        //EXCEPTION HANDLING
        bool _showError;
        ParametrableFrontException _exception;

        //DATA
        private ParameterHeaderData _headerData { get; set; }
        private string _childPropertyName { get; set; }

        //actions
        protected override async Task OnInitializedAsync()
        {
            // Only ParametrableFrontException is caught here; any other exception from the service
            // call propagates out of initialization.
            try
            {
                _headerData = await ParameterFrontService.GetParameterHeaderData<TPrimaryEntity>();
                string childEntityTypeName = typeof(TSecondaryEntity).FullName;
                string childPropertyName;
                // ChildsData is keyed by full type name, so a secondary type that the primary's
                // header data does not list fails this lookup and raises the business error below.
                if (!_headerData.ChildsData.TryGetValue(childEntityTypeName, out childPropertyName))
                {
                    throw new ParametrableFrontException(
                        new ParametrableExceptionHandler() { Type = EParameterExceptionType.BUSINESS, Message = "L'entité " + typeof(TPrimaryEntity).FullName + " n'est pas configuré comme parente de " + childEntityTypeName, StackTrace = new StackTrace().ToString() }
                    );
                }
                // Assigned only after a successful lookup, so it stays null when the error path is
                // taken.
                _childPropertyName = childPropertyName;
            }
            catch (ParametrableFrontException e)
            {
                // The exception is stored rather than rethrown, letting initialization complete
                // with the error state set.
                _showError = true;
                _exception = e;
            }
        }

        private async Task OnPrimaryChange()
        {
            // The reload is awaited first, so Change fires only after the secondary parameter has
            // refreshed.
            await _secondaryParameter.Reload();
            await OnChange();
        }
        private async Task ReloadSecondaryParameter()
        {
            await _secondaryParameter.Reload();
        }
        private async Task OnChange()
        {
            await Change.InvokeAsync();
        }
    }
}
