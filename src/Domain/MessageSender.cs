/*
 * Domain implementation of IMessageSender, registered as transient. It writes through two
 * repositories, one for messages and one for user messages.
 */
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories;

namespace IxvoLio.Abp.Message;

/**
 * 消息发送者
 * 保存消息，再为每个接收者保存一条用户消息
 */
public class MessageSender : IMessageSender, ITransientDependency
{
    private readonly IRepository<MessageInfo, Guid> _messageRepository;
    private readonly IRepository<UserMessage, Guid> _userMessageRepository;

    public MessageSender(IRepository<MessageInfo, Guid> messageRepository,
        IRepository<UserMessage, Guid> userMessageRepository)
    {
        _messageRepository = messageRepository;
        _userMessageRepository = userMessageRepository;
    }

    public async Task<Guid> SendAsync(MessageInfo message, List<MessageReceiver> receivers)
    {
        // The message goes in first because each user message needs its Id, and the returned
        // entity is used so that an id assigned during the insert is seen.
        message = await _messageRepository.InsertAsync(message).ConfigureAwait(false);
        // An empty receiver list stores only the message; a null list throws when it is
        // enumerated.
        foreach (var receiver in receivers)
        {
            await _userMessageRepository.InsertAsync(new UserMessage { MessageId = message.Id, UserId = receiver.UserId })
                .ConfigureAwait(false);
        }
        return message.Id;
    }
}
