/*
 * Abstract base for the message services: its constructor makes text lookups use MessageResource
 * and object mapping use MessageApplicationModule's mapper context.
 */
using IxvoLio.Abp.Message.Localization;
using Volo.Abp.Application.Services;

namespace IxvoLio.Abp.Message;

/**
 * 消息基础应用服务
 * 提供消息模块的基础功能和国际化支持
 */
public abstract class MessageAppService : ApplicationService
{
    protected MessageAppService()
    {
        // 配置本地化资源
        LocalizationResource = typeof(MessageResource);
        // 设置对象映射上下文
        ObjectMapperContext = typeof(MessageApplicationModule);
    }
}
