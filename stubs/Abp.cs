/**
 * 替身：本机注册源不提供的ABP包。仓储存于内存；调用者取自宿主设置的 Thread.CurrentPrincipal 的声明 sub、client_id、permission
 */
using System.Linq.Expressions;
using System.Reflection;
using System.Security.Claims;
using AutoMapper;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Volo.Abp.Application.Services;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Modularity;
using Volo.Abp.Users;

namespace Volo.Abp.Application
{
    public class AbpDddApplicationModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
            => context.Services.AddSingleton(typeof(IRepository<,>), typeof(MemoryRepository<,>));
    }
}

namespace Volo.Abp.AspNetCore.SignalR
{
    public class AbpAspNetCoreSignalRModule : AbpModule;
}

namespace Volo.Abp.BackgroundJobs
{
    public class AbpBackgroundJobsModule : AbpModule;
}

namespace Volo.Abp.AutoMapper
{
    public class AbpAutoMapperOptions
    {
        public Dictionary<Assembly, bool> Maps { get; } = new();

        public void AddMaps<TModule>(bool validate = false) => Maps[typeof(TModule).Assembly] = validate;
    }

    public static class AbpAutoMapperServiceCollectionExtensions
    {
        public static IServiceCollection AddAutoMapperObjectMapper<TContext>(this IServiceCollection services)
        {
            return services.AddSingleton<IMapper>(provider =>
            {
                var options = provider.GetRequiredService<IOptions<AbpAutoMapperOptions>>().Value;
                var configuration = new MapperConfiguration(cfg => cfg.AddMaps(options.Maps.Keys));
                if (options.Maps.ContainsValue(true))
                {
                    configuration.AssertConfigurationIsValid();
                }
                return configuration.CreateMapper();
            });
        }
    }

    public class AbpAutoMapperModule : AbpModule
    {
        public override void OnApplicationInitialization(ApplicationInitializationContext context)
            => ApplicationService.ObjectMapper = context.ServiceProvider.GetRequiredService<IMapper>();
    }
}

namespace Volo.Abp.Users
{
    public class CurrentUser
    {
        public Guid? Id => Guid.TryParse(Principal.Claim("sub"), out var id) ? id : null;
        public bool IsAuthenticated => Id.HasValue;
        public Guid GetId() => Id.Value;
    }

    internal static class Principal
    {
        public static ClaimsPrincipal Current => Thread.CurrentPrincipal as ClaimsPrincipal;
        public static string Claim(string type) => Current?.FindFirst(type)?.Value;
    }
}

namespace Volo.Abp.Clients
{
    public interface ICurrentClient
    {
        string Id { get; }
        bool IsAuthenticated { get; }
    }

    public class CurrentClient : ICurrentClient, ITransientDependency
    {
        public string Id => Principal.Claim("client_id");
        public bool IsAuthenticated => Id != null;
    }
}

namespace Volo.Abp.Domain.Entities
{
    public abstract class Entity<TKey>
    {
        public TKey Id { get; set; }
    }

    public abstract class AggregateRoot<TKey> : Entity<TKey>
    {
        public string ConcurrencyStamp { get; set; }
    }
}

namespace Volo.Abp.Domain.Repositories
{
    public interface IRepository<TEntity, TKey> where TEntity : Entity<TKey>
    {
        Task<TEntity> FindAsync(Expression<Func<TEntity, bool>> predicate);
        Task<TEntity> GetAsync(TKey id);
        Task<List<TEntity>> GetListAsync();
        Task<TEntity> InsertAsync(TEntity entity);
        Task DeleteAsync(TKey id);
    }

    public class MemoryRepository<TEntity, TKey> : IRepository<TEntity, TKey> where TEntity : Entity<TKey>
    {
        private readonly List<TEntity> _entities = new();

        /// <summary>
        /// Returns the first match; real ABP uses a single-match lookup, which throws when more
        /// than one entity matches.
        /// </summary>
        public Task<TEntity> FindAsync(Expression<Func<TEntity, bool>> predicate) =>
            Task.FromResult(_entities.FirstOrDefault(predicate.Compile()));

        /// <summary>
        /// A missing id throws KeyNotFoundException here, whereas real ABP throws
        /// EntityNotFoundException.
        /// </summary>
        public Task<TEntity> GetAsync(TKey id) => Task.FromResult(_entities.FirstOrDefault(e => Equals(e.Id, id))
            ?? throw new KeyNotFoundException($"There is no {typeof(TEntity).Name} with id {id}"));

        public Task<List<TEntity>> GetListAsync() => Task.FromResult(_entities.ToList());

        public Task<TEntity> InsertAsync(TEntity entity)
        {
            if (entity.Id is Guid id && id == Guid.Empty)
            {
                entity.Id = (TKey)(object)Guid.NewGuid();
            }
            _entities.Add(entity);
            return Task.FromResult(entity);
        }

        public Task DeleteAsync(TKey id) => Task.FromResult(_entities.RemoveAll(e => Equals(e.Id, id)));
    }
}

namespace Volo.Abp.Application.Dtos
{
    public abstract class EntityDto<TKey>
    {
        public TKey Id { get; set; }
    }
}

namespace Volo.Abp.Application.Services
{
    public interface IApplicationService;

    public abstract class ApplicationService : IApplicationService, ITransientDependency
    {
        public static IMapper ObjectMapper { get; internal set; }
        protected CurrentUser CurrentUser { get; } = new();
        protected Type LocalizationResource { get; set; }
        protected Type ObjectMapperContext { get; set; }
    }

    /** 增删改查应用服务：每个操作先检查自己的权限策略 */
    public abstract class CrudAppService<TEntity, TEntityDto, TKey, TGetListInput, TCreateInput>(
        IRepository<TEntity, TKey> repository) : ApplicationService where TEntity : Entity<TKey>
    {
        protected string GetPolicyName { get; set; }
        protected string GetListPolicyName { get; set; }
        protected string CreatePolicyName { get; set; }
        protected string UpdatePolicyName { get; set; }
        protected string DeletePolicyName { get; set; }

        public async Task<TEntityDto> GetAsync(TKey id)
        {
            CheckPolicy(GetPolicyName);
            return await MapToGetOutputDtoAsync(await repository.GetAsync(id));
        }

        public async Task<List<TEntityDto>> GetListAsync(TGetListInput input)
        {
            CheckPolicy(GetListPolicyName);
            // The input is ignored and a plain List is returned; real ABP applies paging and
            // sorting and returns a PagedResultDto.
            return ObjectMapper.Map<List<TEntityDto>>(await repository.GetListAsync());
        }

        public async Task<TEntityDto> CreateAsync(TCreateInput input)
        {
            CheckPolicy(CreatePolicyName);
            return await MapToGetOutputDtoAsync(await repository.InsertAsync(ObjectMapper.Map<TEntity>(input)));
        }

        public async Task<TEntityDto> UpdateAsync(TKey id, TCreateInput input)
        {
            CheckPolicy(UpdatePolicyName);
            var entity = await repository.GetAsync(id);
            ObjectMapper.Map(input, entity);
            return await MapToGetOutputDtoAsync(entity);
        }

        public async Task DeleteAsync(TKey id)
        {
            CheckPolicy(DeletePolicyName);
            await repository.DeleteAsync(id);
        }

        protected Task<TEntityDto> MapToGetOutputDtoAsync(TEntity entity) =>
            Task.FromResult(entity == null ? default : ObjectMapper.Map<TEntityDto>(entity));

        private static void CheckPolicy(string policyName)
        {
            // Access is granted only by a permission claim equal to the name. Real ABP asks the
            // authorization service and skips the check when no policy name is set.
            if (Principal.Current?.HasClaim("permission", policyName) != true)
            {
                throw new UnauthorizedAccessException($"The policy {policyName} is not granted");
            }
        }
    }
}
