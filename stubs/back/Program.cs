// Stand-in for the parametrage back end server: serves ParameterFrontService's calls from memory,
// seeded from data.json. A document's id is its position from 1.
using System.Text.Json;
using System.Text.Json.Nodes;

var app = WebApplication.Create(args);
var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
var documents = data["documents"].AsArray();

JsonNode Type(string name) => data["types"][name] ?? throw new KeyNotFoundException("Le type " + name + " n'est pas paramétré.");
JsonArray Rows(string type) => Type(type)["rows"].AsArray();
JsonArray Headers(string type) => Type(type)["headers"].AsArray();
JsonNode Value(JsonNode row, string propertyName) => row[JsonNamingPolicy.CamelCase.ConvertName(propertyName)];
JsonNode Row(string type, int id) => Rows(type).FirstOrDefault(r => (int)r["id"] == id);
string Label(JsonNode header, JsonNode value) => value is null ? ""
    : (string)header["eParameterType"] == "Document" ? (string)documents[(int)value - 1]["name"]
    : (string)Row((string)header["entityType"], (int)value)?[(string)header["label"]];

app.Use(async (context, next) =>
{
    try { await next(); }
    catch (Exception e)
    {
        context.Response.StatusCode = 400;
        await context.Response.WriteAsJsonAsync(new { type = e is KeyNotFoundException ? "Configuration" : "Internal", message = e.Message, stackTrace = e.StackTrace });
    }
});

app.MapGet("/header/{type}", (string type) =>
{
    foreach (var header in Headers(type).Where(h => h["entityType"] is not null))
    {
        header["choices"] = new JsonObject(Rows((string)header["entityType"])
            .Select(r => KeyValuePair.Create(r["id"].ToString(), r[(string)header["label"]].DeepClone())));
    }
    return new { entityHeaders = Headers(type), childsData = Type(type)["childsData"] };
});

app.MapGet("/data/{type}", (string type, string? child, int? parent) => Rows(type)
    .Where(r => child is null || (int?)Value(r, child) == parent)
    .Select(r => new
    {
        entity = r,
        foreignData = Headers(type).Where(h => (string)h["eParameterType"] is "Entity" or "Document")
            .ToDictionary(h => (string)h["name"], h => Label(h, Value(r, (string)h["propertyName"])))
    }));

app.MapPost("/data/{type}", (string type, JsonObject form) =>
{
    var rows = Rows(type);
    var entity = form["entity"].DeepClone();
    var id = (int)entity["id"];
    if (id == 0)
    {
        entity["id"] = id = rows.Max(r => (int)r["id"]) + 1;
        rows.Add(entity);
    }
    else
    {
        rows[rows.IndexOf(Row(type, id))] = entity;
    }
    return id;
});

app.MapDelete("/data/{type}/{id}", (string type, int id) => Rows(type).Remove(Row(type, id)));

app.MapPost("/document", async (HttpRequest request) =>
{
    var file = (await request.ReadFormAsync()).Files[0];
    using var content = new MemoryStream();
    await file.CopyToAsync(content);
    documents.Add(new JsonObject { ["name"] = file.FileName, ["content"] = Convert.ToBase64String(content.ToArray()) });
    return documents.Count;
});

app.MapGet("/document/{id}", (int id) => Results.File(Convert.FromBase64String((string)documents[id - 1]["content"]), "application/octet-stream", (string)documents[id - 1]["name"]));

app.Run();
