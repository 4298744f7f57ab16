// Stand-in of the shop's start: loads the plugin from Plugins/TeldeRio.Theme/, registers the services that it
// uses, creates and installs it, and serves its controller and the widget zones that it fills.
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Nop.Core.Domain.Catalog;
using Nop.Core.Domain.Cms;
using Nop.Services.Catalog;
using Nop.Services.Cms;
using Nop.Services.Configuration;
using Nop.Services.Localization;
using Nop.Services.Plugins;

// Installation runs once at startup, before routes are mapped, so resources and active widget
// settings exist before the first request; a widget request whose plugin is inactive or whose zone
// is not listed writes no body but still answers 200.
var builder = WebApplication.CreateBuilder(args);
var pluginFolder = Path.Combine(builder.Environment.ContentRootPath, "Plugins", "TeldeRio.Theme");
var descriptor = JsonSerializer.Deserialize<PluginDescriptor>(File.ReadAllText(Path.Combine(pluginFolder, "plugin.json")));
var pluginAssembly = Assembly.LoadFrom(Path.Combine(pluginFolder, descriptor.FileName));
var pluginType = pluginAssembly.GetTypes().Single(type => typeof(IWidgetPlugin).IsAssignableFrom(type));

builder.Services.AddControllersWithViews().AddApplicationPart(pluginAssembly).AddRazorRuntimeCompilation();
builder.Services.AddHttpContextAccessor();
builder.Services.AddSingleton(services =>
    services.GetRequiredService<IConfiguration>().GetSection(nameof(CatalogSettings)).Get<CatalogSettings>() ?? new CatalogSettings());
builder.Services.AddSingleton<WidgetSettings>();
builder.Services.AddSingleton<ILocalizationService, LocalizationService>();
builder.Services.AddSingleton<ISettingService, SettingService>();
builder.Services.AddSingleton<ICompareProductsService, CompareProductsService>();
builder.Services.AddSingleton(typeof(IWidgetPlugin), pluginType);

var app = builder.Build();
var plugin = app.Services.GetRequiredService<IWidgetPlugin>();
((BasePlugin)plugin).PluginDescriptor = descriptor;
await ((BasePlugin)plugin).InstallAsync();

app.MapControllers();
// A page's widget zone: the active plugin's view component, when the plugin lists the zone.
app.MapGet("/widget", async (HttpContext context, WidgetSettings widgetSettings, string widgetZone, string additionalData) =>
{
    if (widgetSettings.ActiveWidgetSystemNames.Contains(descriptor.SystemName) && (await plugin.GetWidgetZonesAsync()).Contains(widgetZone))
    {
        var widget = new ViewComponentResult
        {
            ViewComponentType = plugin.GetWidgetViewComponent(widgetZone),
            Arguments = new { widgetZone, additionalData }
        };
        await widget.ExecuteResultAsync(new ActionContext(context, context.GetRouteData(), new ActionDescriptor()));
    }
});
app.Run();
