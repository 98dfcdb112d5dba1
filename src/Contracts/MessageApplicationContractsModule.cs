/*
 * ABP module for the contracts layer, with no configuration of its own.
 */
using Volo.Abp.Modularity;

namespace IxvoLio.Abp.Message;

public class MessageApplicationContractsModule : AbpModule;
