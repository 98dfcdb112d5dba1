/*
 * Turns an authorized send request into a MessageInfo and hands it, with the mapped receivers, to
 * IMessageSender. The caller is recorded as the sender: a signed-in user takes priority over an
 * authenticated client application. The request is mapped first, then the sender identity and
 * payload are written onto the message.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Logging;
using IxvoLio.Abp.Message.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Clients;
using Volo.Abp.Users;

namespace IxvoLio.Abp.Message;

/**
 * 消息发送应用服务
 * 需要授权才能访问，实现消息发送相关的业务逻辑
 */
[Authorize]
public class MessageSendAppService : ApplicationService, IMessageSendAppService
{
    private readonly ILogger<MessageSendAppService> _logger;
    private readonly ICurrentClient _currentClient;
    private readonly IMessageSender _sender;

    public MessageSendAppService(ILogger<MessageSendAppService> logger, ICurrentClient currentClient,
        IMessageSender sender)
    {
        _logger = logger;
        _currentClient = currentClient;
        _sender = sender;
    }

    /// <summary>
    /// 发送消息
    /// 处理消息发送的业务逻辑，包括设置发送者信息、发送消息等
    /// </summary>
    /// <param name="request">消息发送请求</param>
    /// <returns>消息发送响应</returns>
    public async Task<MessageSendResponseDto> SendAsync(MessageSendRequestDto request)
    {
        // 确定消息发送者类型和ID
        var providerName = "";
        var providerKey = "";
        // When both a user and a client are authenticated, the user branch wins; when neither is,
        // both provider fields stay as initialised above.
        if (CurrentUser.IsAuthenticated)
        {
            // 已认证用户
            providerName = "U";
            // The sender is stored as the pair "U" plus the user's id turned into a string.
            providerKey = CurrentUser.GetId().ToString();
        }
        else if (_currentClient.IsAuthenticated)
        {
            // 客户端应用
            providerName = "C";
            providerKey = _currentClient.Id;
        }

        #region 使用AutoMapper映射
        
        // 将请求DTO映射为消息模型
        var message = ObjectMapper.Map<MessageSendRequestDto, MessageInfo>(request);
        // These are assigned after mapping so the message carries the identity resolved above.
        message.ProviderKey = providerKey;
        message.ProviderName = providerName;
        // The cast requires request.Data to be a Dictionary<string, object> at runtime; any other
        // type throws InvalidCastException here.
        message.Data.TrySetData((Dictionary<string, object>)request.Data);

        // 映射接收者信息
        var receivers = ObjectMapper.Map<List<MessageReceiverDto>, List<MessageReceiver>>(request.Receivers);
        
        // 发送消息
        var messageId = await _sender.SendAsync(message, receivers).ConfigureAwait(false);

        #endregion
        // The response carries only the message id returned by the sender.
        return new MessageSendResponseDto{ MessageId = messageId };
    }
}
