/*
 * Application service contract for looking up a channel by its name.
 */
using IxvoLio.Abp.Message.Dtos;
using Volo.Abp.Application.Services;

namespace IxvoLio.Abp.Message;

public interface IMessageChannelAppService : IApplicationService
{
    Task<MessageChannelDto> FindByNameAsync(string name);
}
