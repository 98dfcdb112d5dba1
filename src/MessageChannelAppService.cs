/*
 * CRUD service for message channels built on ABP's CrudAppService. The constructor sets the
 * permission policy for each operation, and an extra lookup by channel name reuses the base
 * class's DTO mapping.
 */
using Microsoft.AspNetCore.Authorization;
using IxvoLio.Abp.Message.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;

namespace IxvoLio.Abp.Message;

/**
 * 消息渠道应用服务
 * 提供消息渠道的CRUD操作和权限控制
 */
public class MessageChannelAppService : CrudAppService<MessageChannel, MessageChannelDto, Guid, MessageChannelListDto,
    CreateOrUpdateMessageChannelDto>, IMessageChannelAppService
{
    private readonly IRepository<MessageChannel, Guid> _repository;
    
    public MessageChannelAppService(IRepository<MessageChannel, Guid> repository) : base(repository)
    {
        _repository = repository;
        
        // 配置权限策略名称
        GetPolicyName = "Message.Channels";
        // Reading one channel and listing channels share the same policy, while create, update and
        // delete each need their own.
        GetListPolicyName = "Message.Channels";
        CreatePolicyName = "Message.Channels.Create";
        UpdatePolicyName = "Message.Channels.Update";
        DeletePolicyName = "Message.Channels.Delete";
    }

    /// <summary>
    /// 根据渠道名称查找消息渠道
    /// </summary>
    /// <param name="name">渠道名称</param>
    /// <returns>消息渠道DTO</returns>
    [Authorize("Message.Channels")]
    public async Task<MessageChannelDto> FindByNameAsync(string name)
    {
        // Name.Equals gives an exact, case-sensitive match, and FindAsync yields null when no
        // channel has that name; that null goes straight into the mapping call below.
        var channel = await _repository.FindAsync(x => x.Name.Equals(name)).ConfigureAwait(false);
        return await MapToGetOutputDtoAsync(channel).ConfigureAwait(false);
    }
}
