/*
 * Application service contract that sends a message built from a request and reports its id.
 */
using IxvoLio.Abp.Message.Dtos;
using Volo.Abp.Application.Services;

namespace IxvoLio.Abp.Message;

public interface IMessageSendAppService : IApplicationService
{
    Task<MessageSendResponseDto> SendAsync(MessageSendRequestDto request);
}
