/*
 * Backs a modal that shows a title and content, exposes its visibility for two-way binding, and
 * runs a caller-supplied action through _validation.
 */
using Microsoft.AspNetCore.Components;


namespace com.evrivo.lib.parametrages.Front.Modals
{
    public partial class ParameterAskModal
    {
        #region vars
        [Parameter]
        public string? Title { get; set; }
        [Parameter]
        public string? Content { get; set; }
        [Parameter]
        public bool IsShown { get; set; }
        public bool BoundIsShown
        {
            get { return IsShown; }
            // Writes never assign IsShown; they only raise IsShownChanged, so the getter changes
            // only once the parent passes the new value back in.
            set { IsShownChanged.InvokeAsync(value); }
        }
        [Parameter]
        public EventCallback<bool> IsShownChanged { get; set; }
        [Parameter]
        public System.Action? Validation { get; set; }
        #endregion
      
        private void _validation()
        {
            Validation.Invoke();
        }
    }
}
