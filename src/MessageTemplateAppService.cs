/*
 * CRUD service for message templates built on ABP's CrudAppService. The constructor sets the
 * permission policy for each operation, and an extra lookup by template code reuses the base
 * class's DTO mapping.
 */
using Microsoft.AspNetCore.Authorization;
using IxvoLio.Abp.Message.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace IxvoLio.Abp.Message;

/**
 * 消息模板应用服务
 * 提供消息模板的CRUD操作和权限控制
 */
public class MessageTemplateAppService : CrudAppService<MessageTemplate, MessageTemplateDto, Guid, MessageTemplateListDto,
    CreateOrUpdateMessageTemplateDto>, IMessageTemplateAppService
{
    private readonly IRepository<MessageTemplate, Guid> _repository;
    public MessageTemplateAppService(IRepository<MessageTemplate, Guid> repository) : base(repository)
    {
        _repository = repository;

        // 配置权限策略名称
        GetPolicyName = "Message.Templates";
        // Reading one template and listing templates share the same policy, while create, update
        // and delete each need their own.
        GetListPolicyName = "Message.Templates";
        CreatePolicyName = "Message.Templates.Create";
        UpdatePolicyName = "Message.Templates.Update";
        DeletePolicyName = "Message.Templates.Delete";
    }

    /// <summary>
    /// 根据模板代码查找消息模板
    /// </summary>
    /// <param name="code">模板代码</param>
    /// <returns>消息模板DTO</returns>
    [Authorize("Message.Templates")]
    public async Task<MessageTemplateDto> FindByCodeAsync(string code)
    {
        // Code.Equals gives an exact, case-sensitive match, and FindAsync yields null when no
        // template has that code; that null goes straight into the mapping call below.
        var template = await _repository.FindAsync(x => x.Code.Equals(code)).ConfigureAwait(false);
        return await MapToGetOutputDtoAsync(template).ConfigureAwait(false);
    }
}
