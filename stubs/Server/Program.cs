// Stand-in for the club's web service, which can't be had here. It answers the app's endpoints by
// path (whatever the host) from data.json: members, companies with their branches, categories.
// Log-in checks the stored password, a password change holds while the server runs, lists are
// cut to what each endpoint is asked for, and the location searches measure real distances.
using System.Text.Json;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")))!;
var members = data["members"]!.AsArray();
var companies = data["empresas"]!.AsArray().Select(c => c!.AsObject()).ToList();
var branches = companies.SelectMany(c => c["sucursales"]!.AsArray().Select(b => (company: c, branch: b!.AsObject()))).ToList();
const double NearKm = 5;

// The connectivity check of the pages.
app.MapGet("/empresa/", () => "ok");

app.MapPost("/empresa/validate.php", async (HttpRequest request) =>
{
    var body = await Body(request);
    var member = Member(m => Same(m["email"], body["email"]));
    lock (members)
    {
        if (member == null || (string)member["password"] != (string)body["password"])
            return Results.Json(new { Status = false, Email = (string)body["email"] });
        return Results.Json(new
        {
            Status = true,
            Email = (string)member["email"],
            Token = Convert.ToHexString(Guid.NewGuid().ToByteArray()),
            Nombres = (string)member["nombres"],
            NumeroSerie = (string)member["numeroSerie"]
        });
    }
});

// Forgotten password: e-mail, card number and birth date must all be the member's.
app.MapPost("/empresa/ValidateUser.php", async (HttpRequest request) =>
{
    var body = await Body(request);
    var member = Member(m => Same(m["email"], body["Mail"]) && (string)m["tarjeta"] == ((string)body["Card"])?.Trim() && (string)m["nacimiento"] == (string)body["Date"]);
    return member == null
        ? Refusal(404, "Usuario", "Usuario no encontrado.")
        : Results.Json(new { UserId = (int)member["id"] });
});

app.MapPost("/empresa/ChangePassword.php", async (HttpRequest request) =>
{
    var body = await Body(request);
    var id = body["UserId"]?.ToString();
    var member = Member(m => m["id"]!.ToString() == id);
    var password = (string)body["NewPassword"];
    if (member == null)
        return Refusal(404, "UserId", "Usuario no encontrado.");
    if (string.IsNullOrEmpty(password))
        return Refusal(400, "NewPassword", "Ingresa una contraseña.");
    if (password != (string)body["ConfirmPassword"])
        return Refusal(400, "ConfirmPassword", "La nueva contraseña y la contraseña de confirmación no coinciden.");
    lock (members)
        member["password"] = password;
    return Results.Json(new { Message = new[] { new { Key = "ok", Value = "La contraseña se cambió correctamente." } } });
});

app.MapGet("/empresa/categorias.php", () => Results.Json(data["categorias"]));
app.MapGet("/empresa/CategoriaRedPrestadoresMedicos.php", () => Results.Json(data["categoriasMedicas"]));
app.MapGet("/empresa/SubCategoria.php", () => Results.Json(data["subcategorias"]));

// Partners and medical providers, one row a company, a company in a state, or a company in a
// municipality, as each list is asked.
app.MapGet("/empresa/PromotionsDetails.php", () => Rows("proveedor", false, false));
app.MapGet("/empresa/StatesFilter.php", () => Rows("proveedor", true, false));
app.MapGet("/empresa/Filters.php", () => Rows("proveedor", true, true));
app.MapGet("/empresa/MedicineFilterList.php", () => Rows("medico", false, false));
app.MapGet("/empresa/MedicineFilter.php", () => Rows("medico", true, false));
app.MapGet("/empresa/statesMedicineFilter.php", () => Rows("medico", true, false));
app.MapGet("/empresa/MedicineMunicipality.php", () => Rows("medico", true, true));

// States and municipalities for the pickers.
app.MapGet("/empresa/StatesProvider.php", () => Results.Json(branches.Select(x => (string)x.branch["estado"]).Distinct().Order().Select(e => new { estado = e })));
app.MapGet("/empresa/Municipality.php", () => Results.Json(branches
    .Select(x => new { estado = (string)x.branch["estado"], municipio = (string)x.branch["municipio"] }).Distinct().OrderBy(x => x.estado).ThenBy(x => x.municipio)));
app.MapGet("/empresa/States.php", () => Results.Json(Categorized("proveedor", false)));
app.MapGet("/empresa/medicalStates.php", () => Results.Json(Categorized("medico", true)));

// Branches, their hours, and the places near a point.
app.MapGet("/empresa/ubicacionGPS.php", () => Results.Json(branches.Select(x => Row(x.company, x.branch))));
app.MapGet("/empresa/GPSDetails.php", () => Results.Json(branches.Select(x => Row(x.company, x.branch))));
app.MapGet("/empresa/MedicalSchedule.php", (string CompanyId, string State) => Results.Json(branches
    .Where(x => x.company["idEmpresa"]!.ToString() == CompanyId && (string.IsNullOrEmpty(State) || (string)x.branch["estado"] == State))
    .Select(x => new JsonObject
    {
        ["CompanyId"] = (int)x.company["idEmpresa"],
        ["TradeName"] = (string)x.company["nombreComercial"],
        ["LocationName"] = (string)x.branch["nombreUbicacion"]
    }.Merge(x.branch["horario"] ?? x.company["horario"]))));
app.MapPost("/empresa/testcomercial.php", async (HttpRequest request) => Near(await Body(request), _ => true));
app.MapPost("/empresa/testProviders.php", async (HttpRequest request) => Near(await Body(request), tipo => tipo == "proveedor"));
app.MapPost("/empresa/testmedicos.php", async (HttpRequest request) => Near(await Body(request), tipo => tipo == "medico"));
app.MapPost("/empresa/testmedicospin.php", async (HttpRequest request) =>
{
    var body = await Body(request);
    return Results.Json(branches
        .Where(x => (string)x.company["tipoProveedor"] == "medico" && Km(x.branch, (double)body["latitud"], (double)body["longitud"]) < 0.001)
        .Select(x => Row(x.company, x.branch)));
});

app.Run();

async Task<JsonObject> Body(HttpRequest request) => (await JsonNode.ParseAsync(request.Body))?.AsObject() ?? new JsonObject();

bool Same(JsonNode a, JsonNode b) => string.Equals(((string)a)?.Trim(), ((string)b)?.Trim(), StringComparison.OrdinalIgnoreCase);

JsonObject Member(Func<JsonObject, bool> match)
{
    lock (members)
        return members.Select(m => m!.AsObject()).FirstOrDefault(match);
}

IResult Refusal(int status, string key, string message) =>
    Results.Json(new { Message = new[] { new { Key = key, Value = message } } }, statusCode: status);

// A company's row, at a branch when given, else in the state and municipality given (or none).
JsonObject Row(JsonObject company, JsonObject branch, string estado = "", string municipio = "")
{
    var row = new JsonObject();
    foreach (var (key, value) in company)
        if (key != "sucursales" && key != "horario")
            row[key] = value?.DeepClone();
    row["nombreUbicacion"] = (string)company["nombreComercial"];
    foreach (var key in new[] { "colonia", "calle", "latitud", "longitud", "tel1", "tel2" })
        row[key] = "";
    row["estado"] = estado;
    row["municipio"] = municipio;
    if (branch != null)
        foreach (var (key, value) in branch)
            if (key != "horario")
                row[key] = value?.DeepClone();
    return row;
}

IResult Rows(string tipo, bool byState, bool byMunicipality) => Results.Json(branches
    .Where(x => (string)x.company["tipoProveedor"] == tipo)
    .Select(x => (x.company, estado: byState ? (string)x.branch["estado"] : "", municipio: byMunicipality ? (string)x.branch["municipio"] : ""))
    .Distinct()
    .Select(x => Row(x.company, null, x.estado, x.municipio)));

IEnumerable<JsonObject> Categorized(string tipo, bool withMunicipality) => branches
    .Where(x => (string)x.company["tipoProveedor"] == tipo)
    .Select(x => (estado: (string)x.branch["estado"], municipio: withMunicipality ? (string)x.branch["municipio"] : null, categoria: (string)x.company["categoria"]))
    .Distinct()
    .Select(x =>
    {
        var row = new JsonObject { ["estado"] = x.estado };
        if (x.municipio != null)
            row["municipio"] = x.municipio;
        row["idCategoria"] = (int)data["categorias"]!.AsArray().Concat(data["categoriasMedicas"]!.AsArray())
            .FirstOrDefault(c => (string)c!["categoria"] == x.categoria)?["idCategoria"];
        row["categoria"] = x.categoria;
        row["tipoProveedor"] = tipo;
        return row;
    });

IResult Near(JsonObject body, Func<string, bool> kind)
{
    double latitude = (double)body["latitud"], longitude = (double)body["longitud"];
    return Results.Json(branches
        .Where(x => kind((string)x.company["tipoProveedor"]))
        .Select(x => (x, km: Km(x.branch, latitude, longitude)))
        .Where(x => x.km <= NearKm)
        .OrderBy(x => x.km)
        .Select(x => Row(x.x.company, x.x.branch)));
}

// Great-circle distance in kilometres from a branch to a point.
static double Km(JsonObject branch, double latitude, double longitude)
{
    double Rad(double degrees) => degrees * Math.PI / 180;
    double lat = double.Parse((string)branch["latitud"], System.Globalization.CultureInfo.InvariantCulture);
    double lon = double.Parse((string)branch["longitud"], System.Globalization.CultureInfo.InvariantCulture);
    var a = Math.Pow(Math.Sin(Rad(lat - latitude) / 2), 2) + Math.Cos(Rad(latitude)) * Math.Cos(Rad(lat)) * Math.Pow(Math.Sin(Rad(lon - longitude) / 2), 2);
    return 2 * 6371 * Math.Asin(Math.Sqrt(a));
}

static class JsonObjectExtensions
{
    public static JsonObject Merge(this JsonObject target, JsonNode more)
    {
        foreach (var (key, value) in more?.AsObject() ?? new JsonObject())
            target[key] = value?.DeepClone();
        return target;
    }
}
