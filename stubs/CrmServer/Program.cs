// Stand-in for the maker's CRM server: checks the plugin's signed token and answers the BIOS
// password of its service tag from passwords.json, in the BlobDto shape.
using System.IdentityModel.Tokens.Jwt;
using System.Text;
using System.Text.Json;
using Microsoft.IdentityModel.Tokens;

var passwords = JsonSerializer.Deserialize<Dictionary<string, string>>(
    File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "passwords.json")));
var app = WebApplication.Create(args);

app.MapGet("/api/health", () => Results.Ok());
app.MapGet("/api/bios/password", (HttpRequest request, bool isExternalCrmRequest) =>
{
    string serviceTag;
    try
    {
        var key = Encoding.UTF8.GetBytes(Environment.GetEnvironmentVariable("CRM_API_KEY"));
        var principal = new JwtSecurityTokenHandler().ValidateToken(
            request.Headers.Authorization.ToString().Replace("Bearer ", ""),
            new TokenValidationParameters
            {
                IssuerSigningKey = new SymmetricSecurityKey(key),
                ValidAlgorithms = new[] { SecurityAlgorithms.HmacSha256 },
                ValidateIssuer = false,
                ValidateAudience = false
            },
            out _);
        serviceTag = principal.FindFirst("serviceTag")?.Value ?? "";
    }
    catch (Exception ex)
    {
        return Results.Json(new { code = "401", message = ex.Message }, statusCode: 401);
    }
    Console.WriteLine($"Password request: serviceTag={serviceTag}, isExternalCrmRequest={isExternalCrmRequest}");
    return passwords.TryGetValue(serviceTag, out var biosPass)
        ? Results.Json(new { code = "200", message = "OK", biosPass })
        : Results.Json(new { code = "404", message = $"Service tag {serviceTag} not found." }, statusCode: 404);
});

app.Run();
