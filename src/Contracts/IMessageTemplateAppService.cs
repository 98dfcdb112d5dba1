/*
 * Application service contract for looking up a template by its code.
 */
using IxvoLio.Abp.Message.Dtos;
using Volo.Abp.Application.Services;

namespace IxvoLio.Abp.Message;

public interface IMessageTemplateAppService : IApplicationService
{
    Task<MessageTemplateDto> FindByCodeAsync(string code);
}
