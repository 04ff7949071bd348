/*
 * Builds the full list of worker configs from the site config. For each app element it reads the
 * code and two hashes, then fetches that app's config and runtime XML by those hashes.
 */
using System.Collections.Generic;

namespace JalriTra
{
    public class WorkerConfigsRepository : IWorkerConfigsRepository
    {
        private readonly IRawWorkerConfigsRepository _rawWorkerConfigsRepository;

        public WorkerConfigsRepository(IRawWorkerConfigsRepository rawWorkerConfigsRepository)
        {
            _rawWorkerConfigsRepository = rawWorkerConfigsRepository;
        }

        public IEnumerable<WorkerConfigDto> All()
        {
            var configs = new List<WorkerConfigDto>();
            // Only direct app children of the site root are read, and an empty site config yields
            // an empty list.
            foreach (var app in _rawWorkerConfigsRepository.GetSiteConfigXml().Elements("app"))
            {
                // Casting a missing attribute to string gives null instead of throwing, so an app
                // without a hash is requested with a null hash.
                var code = (string)app.Attribute("code");
                var configHash = (string)app.Attribute("config_hash");
                var runtimeHash = (string)app.Attribute("runtime_hash");
                configs.Add(new WorkerConfigDto
                {
                    ProcessCode = code,
                    ConfigHash = configHash,
                    RuntimeHash = runtimeHash,
                    ConfigXml = _rawWorkerConfigsRepository.GetAppConfigXml(code, configHash),
                    RuntimeXml = _rawWorkerConfigsRepository.GetAppRuntimeXml(code, runtimeHash)
                });
            }
            return configs;
        }
    }
}
