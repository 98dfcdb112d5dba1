// 宿主：启动模块，以参数授予的权限登录用户，逐行调用服务：<服务类> <方法> <JSON参数数组>
using System.Reflection;
using System.Security.Claims;
using System.Text.Json;
using IxvoLio.Abp.Message;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;

using var app = AbpApplicationFactory.Create<MessageApplicationModule>();
app.Initialize();
// Each argument becomes a permission claim, and a fresh sub makes the caller a signed-in user.
var claims = args.Select(p => new Claim("permission", p)).Append(new Claim("sub", Guid.NewGuid().ToString()));
Thread.CurrentPrincipal = new ClaimsPrincipal(new ClaimsIdentity(claims, "Example"));

while (Console.ReadLine() is { } line)
{
    try
    {
        // Splitting into at most three parts keeps spaces inside the JSON arguments.
        var parts = line.Trim().Split(' ', 3);
        var type = typeof(MessageApplicationModule).Assembly.GetType($"IxvoLio.Abp.Message.{parts[0]}", true);
        var method = type.GetMethod(parts[1]) ?? throw new MissingMethodException(parts[0], parts[1]);
        var json = JsonDocument.Parse(parts.Length > 2 ? parts[2] : "[]").RootElement;
        var arguments = method.GetParameters()
            .Select((p, i) => json[i].Deserialize(p.ParameterType, JsonSerializerOptions.Web)).ToArray();
        // DoNotWrapExceptions lets the catch print the service's own message, not a
        // TargetInvocationException.
        var task = (Task)method.Invoke(app.ServiceProvider.GetRequiredService(type), BindingFlags.DoNotWrapExceptions,
            null, arguments, null);
        await task;
        // A plain Task has no Result, so it prints null.
        Console.WriteLine(JsonSerializer.Serialize(method.ReturnType.GetProperty("Result")?.GetValue(task),
            JsonSerializerOptions.Web));
    }
    catch (Exception e)
    {
        Console.WriteLine(e.Message);
    }
}
