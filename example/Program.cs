/*
 * Hosts the example as an interactive server-side Blazor app and registers ParameterFrontService
 * as a typed HttpClient whose base address is the BackUrl configuration value.
 */
using com.evrivo.lib.parametrages.Front.Services;
using example;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseStaticWebAssets();
builder.Services.AddRazorComponents().AddInteractiveServerComponents();
// A missing BackUrl gives new Uri a null string, so the service cannot be built.
builder.Services.AddHttpClient<ParameterFrontService>(client => client.BaseAddress = new Uri(builder.Configuration["BackUrl"]));

var app = builder.Build();
app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();
app.Run();
