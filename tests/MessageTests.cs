/*
 * xUnit tests that start MessageApplicationModule under a chosen principal and drive the template,
 * channel and send services through it. Start turns "type=value" strings into claims on
 * Thread.CurrentPrincipal before building the application, so permission checks and caller lookups
 * inside the services see them. Each test builds its own application and service provider, so
 * stored entities do not carry over between tests.
 */
using System.Security.Claims;
using IxvoLio.Abp.Message.Dtos;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;
using Volo.Abp.Domain.Repositories;
using Xunit;

namespace IxvoLio.Abp.Message.Tests;

public class MessageTests
{
    // Synchronous, so that the principal it sets stays with the calling test.
    private static IServiceProvider Start(params string[] claims)
    {
        // "permission=Message.Templates" splits into type permission and value Message.Templates;
        // only the first two pieces are used, so a value containing '=' is cut short.
        Thread.CurrentPrincipal = new ClaimsPrincipal(new ClaimsIdentity(
            claims.Select(c => c.Split('=')).Select(c => new Claim(c[0], c[1])), "Test"));
        var app = AbpApplicationFactory.Create<MessageApplicationModule>();
        app.Initialize();
        return app.ServiceProvider;
    }

    [Fact]
    public async Task Templates_are_kept_under_their_policies_and_found_by_code()
    {
        // Three permissions are granted, none of them Message.Templates.Delete, so the DeleteAsync
        // at the end must be refused.
        var service = Start("permission=Message.Templates", "permission=Message.Templates.Create",
            "permission=Message.Templates.Update").GetRequiredService<MessageTemplateAppService>();

        var welcome = await service.CreateAsync(new CreateOrUpdateMessageTemplateDto { Code = "welcome", Content = "Hi" });
        await service.CreateAsync(new CreateOrUpdateMessageTemplateDto { Code = "bye", Content = "Bye" });
        await service.UpdateAsync(welcome.Id, new CreateOrUpdateMessageTemplateDto { Code = "welcome", Content = "Hello" });

        Assert.Equal("Hello", (await service.GetAsync(welcome.Id)).Content);
        // The list must come back in insertion order: welcome, then bye.
        Assert.Equal(["welcome", "bye"], (await service.GetListAsync(new MessageTemplateListDto())).Select(t => t.Code));
        Assert.Equal(welcome.Id, (await service.FindByCodeAsync("welcome")).Id);
        // A code that matches nothing gives null rather than an exception.
        Assert.Null(await service.FindByCodeAsync("welcom"));
        var refused = await Assert.ThrowsAsync<UnauthorizedAccessException>(() => service.DeleteAsync(welcome.Id));
        // The refusal message must name the missing policy.
        Assert.Contains("Message.Templates.Delete", refused.Message);
    }

    [Fact]
    public async Task Channels_are_kept_under_their_policies_and_found_by_name()
    {
        // Message.Channels.Update is not granted, so the last UpdateAsync must be refused.
        var service = Start("permission=Message.Channels", "permission=Message.Channels.Create",
            "permission=Message.Channels.Delete").GetRequiredService<IMessageChannelAppService>() as MessageChannelAppService;

        var email = await service.CreateAsync(new CreateOrUpdateMessageChannelDto { Name = "email" });
        var sms = await service.CreateAsync(new CreateOrUpdateMessageChannelDto { Name = "sms" });
        await service.DeleteAsync(email.Id);

        // After email is deleted, only sms remains, and FindByNameAsync for email gives null.
        Assert.Equal([sms.Id], (await service.GetListAsync(new MessageChannelListDto())).Select(c => c.Id));
        Assert.Equal(sms.Id, (await service.FindByNameAsync("sms")).Id);
        Assert.Null(await service.FindByNameAsync("email"));
        await Assert.ThrowsAsync<UnauthorizedAccessException>(() => service.UpdateAsync(sms.Id, new()));
    }

    /// <summary>
    /// Each row grants one claim, with a random key as its value. The expected provider name is "U"
    /// for a user sub, "C" for a client_id and empty when neither claim is present.
    /// </summary>
    [Theory]
    [InlineData("sub", "U")]
    [InlineData("client_id", "C")]
    [InlineData("none", "")]
    public async Task A_message_is_sent_by_its_caller_to_each_receiver(string claim, string providerName)
    {
        var key = Guid.NewGuid().ToString();
        var services = Start($"{claim}={key}");
        var receivers = new List<MessageReceiverDto> { new() { UserId = Guid.NewGuid() }, new() { UserId = Guid.NewGuid() } };

        var response = await services.GetRequiredService<IMessageSendAppService>().SendAsync(
            new MessageSendRequestDto { Data = new Dictionary<string, object> { ["name"] = "Ann" }, Receivers = receivers });

        var message = await services.GetRequiredService<IRepository<MessageInfo, Guid>>().GetAsync(response.MessageId);
        // The key must equal the claim value, except in the row with no caller claim, where both
        // name and key are empty strings.
        Assert.Equal((providerName, providerName == "" ? "" : key), (message.ProviderName, message.ProviderKey));
        Assert.Equal("Ann", message.Data["name"]);
        var userMessages = await services.GetRequiredService<IRepository<UserMessage, Guid>>().GetListAsync();
        Assert.All(userMessages, m => Assert.Equal(response.MessageId, m.MessageId));
        // There must be one user message per receiver, in receiver order, all pointing at the
        // returned message id.
        Assert.Equal(receivers.Select(r => r.UserId), userMessages.Select(m => m.UserId));
    }
}
