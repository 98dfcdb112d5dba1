/*
 * Declares the message application module, bringing in SignalR, background jobs, DDD application
 * support, AutoMapper and the message domain and contracts modules, and sets up object mapping for
 * its services.
 */
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Application;
using Volo.Abp.AspNetCore.SignalR;
using Volo.Abp.AutoMapper;
using Volo.Abp.BackgroundJobs;
using Volo.Abp.Modularity;

namespace IxvoLio.Abp.Message;

/**
 * 消息应用模块
 * 模块依赖关系：
 * - AbpAspNetCoreSignalRModule: SignalR支持
 * - MessageDomainModule: 消息领域模块
 * - MessageApplicationContractsModule: 应用层契约
 * - AbpBackgroundJobsModule: 后台作业支持
 * - AbpDddApplicationModule: DDD应用层支持
 * - AbpAutoMapperModule: AutoMapper对象映射
 */
[DependsOn(
    typeof(AbpAspNetCoreSignalRModule),
    typeof(MessageDomainModule),
    typeof(MessageApplicationContractsModule),
    typeof(AbpBackgroundJobsModule),
    typeof(AbpDddApplicationModule),
    typeof(AbpAutoMapperModule)
)]
public class MessageApplicationModule : AbpModule
{
    /// <summary>
    /// 配置服务
    /// 注册AutoMapper映射配置
    /// </summary>
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        // 注册AutoMapper对象映射
        context.Services.AddAutoMapperObjectMapper<MessageApplicationModule>();
        // Passing true registers every Profile in this module's assembly and asks AutoMapper to
        // validate those maps, which is where the profile's MemberList.Source rules take effect.
        Configure<AbpAutoMapperOptions>(options =>
        {
            // 添加当前模块的所有映射配置
            options.AddMaps<MessageApplicationModule>(true);
        });
    }
}
