/*
 * Drives the library's Blazor components with bUnit against a back end hosted in memory, checking
 * through markup and direct service calls that hierarchy navigation, required-field validation,
 * adding, deleting, document upload and download, error modal titles and the service's error
 * mapping work end to end. xUnit builds a new instance for each test, so each test starts its own
 * host, which reads its seed data afresh, and counts such as the two countries in the add test do
 * not depend on other tests.
 */
extern alias back;
using Bunit;
using com.evrivo.lib.parametrages.Commons.Enum;
using com.evrivo.lib.parametrages.Commons.Exceptions;
using com.evrivo.lib.parametrages.Front.Components;
using com.evrivo.lib.parametrages.Front.Modals;
using com.evrivo.lib.parametrages.Front.Services;
using example;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

public class Tests : BunitContext
{
    /// <summary>
    /// WebApplicationFactory runs the back Program in process, and CreateClient returns a client
    /// whose BaseAddress points at it, so both the service and the download check in the edit test
    /// reach that server.
    /// </summary>
    private readonly HttpClient _back = new WebApplicationFactory<back::Program>().CreateClient();
    private readonly ParameterFrontService _service;

    public Tests()
    {
        // Every WaitForAssertion, including those inside Click, gives up after 10 seconds, which
        // leaves room for round trips to the back end.
        DefaultWaitTimeout = TimeSpan.FromSeconds(10);
        // Loose mode lets unplanned JavaScript calls return defaults instead of failing, while
        // still recording them for VerifyInvoke.
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddSingleton(_service = new ParameterFrontService(_back));
    }

    private void Click(IRenderedComponent<Microsoft.AspNetCore.Components.IComponent> cut, string selector, string text)
    {
        // Matches on text content or on an exact title attribute, and First takes the earliest
        // match in document order, so "Supprimer" hits the first row's button.
        var find = () => cut.FindAll(selector).First(e => e.TextContent.Contains(text) || e.GetAttribute("title") == text);
        // First throws while nothing matches, and WaitForAssertion retries until the element
        // renders or the timeout expires.
        cut.WaitForAssertion(() => find());
        // The element is looked up again inside InvokeAsync so the click hits the current render
        // on the renderer's dispatcher; Wait blocks until the handler returns.
        cut.InvokeAsync(() => find().Click()).Wait();
    }

    private IRenderedComponent<ParameterHierarchy<Country, City>> Hierarchy()
    {
        var cut = Render<ParameterHierarchy<Country, City>>();
        // "Italie" in the markup shows that the parent rows have loaded before any test clicks.
        cut.WaitForAssertion(() => Assert.Contains("Italie", cut.Markup));
        return cut;
    }

    [Fact]
    public void Hierarchy_ShowsTheChildrenOfTheLastClickedParent()
    {
        var cut = Hierarchy();
        // Before a parent is clicked, no child rows should be shown.
        Assert.DoesNotContain("Paris", cut.Markup);
        Click(cut, ".ColumnRender_container", "France");
        cut.WaitForAssertion(() => Assert.Contains("Lyon", cut.Markup));
        Click(cut, ".ColumnRender_container", "Italie");
        cut.WaitForAssertion(() => { Assert.Contains("Rome", cut.Markup); Assert.DoesNotContain("Lyon", cut.Markup); });
    }

    [Fact]
    public void ReversedHierarchy_ShowsTheConfigurationErrorUntilOk()
    {
        var cut = Render<ParameterHierarchy<City, Country>>();
        // "Attention" is the modal title that the error modal theory below ties to BUSINESS.
        cut.WaitForAssertion(() => Assert.Contains("Attention", cut.Markup));
        Click(cut, "button", "Ok");
        cut.WaitForAssertion(() => Assert.DoesNotContain("Attention", cut.Markup));
    }

    [Fact]
    public async Task Add_RefusesAnEmptyRequiredField_ThenSaves()
    {
        var cut = Hierarchy();
        Click(cut, "button", "Ajouter");
        Click(cut, "button", "Valider");
        cut.WaitForAssertion(() => Assert.Contains("Le champ Nom est requis.", cut.Markup));
        // The count is still 2, which shows the refused form sent nothing to the back end.
        Assert.Equal(2, (await _service.GetParameterEntityDatas<Country>()).Count);
        Click(cut, "button", "Ok");
        // The change event also runs through InvokeAsync, so it fires on the renderer's
        // dispatcher.
        await cut.InvokeAsync(() => cut.Find(".edit-modal-input-container-input input").Change("Espagne"));
        Click(cut, "button", "Valider");
        cut.WaitForAssertion(() => Assert.Contains("Espagne", cut.Find("table").TextContent));
        Assert.Equal(3, (await _service.GetParameterEntityDatas<Country>()).Count);
    }

    [Fact]
    public void Delete_RemovesTheRowOnceConfirmed()
    {
        var cut = Hierarchy();
        Click(cut, "button", "Supprimer");
        Click(cut, "button", "Valider");
        cut.WaitForAssertion(() => Assert.DoesNotContain("France", cut.Markup));
    }

    [Fact]
    public async Task Edit_UploadsADocument_ThatItsCellDownloads()
    {
        var cut = Render<Parameter<City>>();
        // Edits the city in the second table row.
        Click(cut, "tr:nth-child(2) button", "Modifier");
        cut.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText("Plan de Lyon", "lyon.txt"));
        cut.WaitForAssertion(() => Assert.Contains("lyon.txt", cut.Markup));
        Click(cut, "button", "Valider");
        Click(cut, ".ColumnRender_downloadDoc", "lyon.txt");
        // The download is expected as a JavaScript "open" call whose first argument is the
        // absolute document URI; fetching it from the in-memory server must return the uploaded
        // text.
        Assert.Equal("Plan de Lyon", await _back.GetStringAsync((string)JSInterop.VerifyInvoke("open").Arguments[0]));
    }

    [Theory]
    [InlineData(EParameterExceptionType.Intern, "Erreur interne")]
    [InlineData(EParameterExceptionType.Configuration, "Erreur de configuration")]
    [InlineData(EParameterExceptionType.DatabaseMappingError, "Erreur de configuration lié à la base de donnée")]
    [InlineData(EParameterExceptionType.Network, "Erreur réseau")]
    [InlineData(EParameterExceptionType.BUSINESS, "Attention")]
    public void ErrorModal_TitleFollowsTheExceptionType(EParameterExceptionType type, string title)
    {
        // Only Type is set on the handler, so the exception's Message is null and the title alone
        // is checked.
        var cut = Render<ParameterErrorModal>(p => p.Add(m => m.IsShown, true).Add(m => m.Exception, new(new() { Type = type })));
        Assert.Equal(title, cut.Find("h5").TextContent);
    }

    [Fact]
    public async Task Service_ThrowsTheBackEndErrorOrANetworkError()
    {
        // Tests is not a configured entity type; its full name is just "Tests", and the back end
        // is expected to answer with a Configuration error.
        var error = await Assert.ThrowsAsync<ParametrableFrontException>(_service.GetParameterHeaderData<Tests>);
        Assert.Equal(EParameterExceptionType.Configuration, error.ExceptionHandler.Type);
        // No server is expected at this address, so SendAsync throws HttpRequestException, which
        // Send maps to Network.
        var unreachable = new ParameterFrontService(new HttpClient { BaseAddress = new Uri("http://127.0.0.1:9/") });
        error = await Assert.ThrowsAsync<ParametrableFrontException>(() => unreachable.Delete<City>(1));
        Assert.Equal(EParameterExceptionType.Network, error.ExceptionHandler.Type);
    }
}
