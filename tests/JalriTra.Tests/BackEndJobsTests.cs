/*
 * Runs the wired-up program against a local HttpListener that acts as the master feed. It checks
 * which workers a reload launches, what the feed receives and how the cache steps in once the feed
 * stops. The constructor picks a free port, points MASTER_FEED_URL at it and serves requests on a
 * background task. Serve records each request's path and Authorization header, so the tests can
 * assert on them. Each test builds a kernel from the real bindings and reads the results back from
 * the running-workers repository.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using JalriTra.Domain.RawWorkerConfigsRepository;
using JalriTra.Instractructure;
using Ninject;
using Xunit;

namespace JalriTra.Tests
{
    public class BackEndJobsTests : IDisposable
    {
        private readonly HttpListener _feed = new HttpListener();
        private readonly List<string> _authorizations = new List<string>();
        private readonly List<string> _requests = new List<string>();
        private string _alphaConfigHash = "c1";

        public BackEndJobsTests()
        {
            // Binding to port 0 lets the OS pick a free port, and the listener stops right away so
            // HttpListener can take that port.
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            var url = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
            port.Stop();
            // WcfAddresses reads this variable on each access, so the program under test calls
            // this listener.
            Environment.SetEnvironmentVariable("MASTER_FEED_URL", url);
            _feed.Prefixes.Add(url);
            _feed.Start();
            Task.Run(Serve);
        }

        private void Serve()
        {
            while (true)
            {
                var context = _feed.GetContext();
                lock (_requests)
                {
                    _authorizations.Add(context.Request.Headers["Authorization"]);
                    _requests.Add(context.Request.Url.PathAndQuery);
                }
                var path = context.Request.Url.AbsolutePath;
                // The site config lists alpha and beta with their hashes. Any other path gets an
                // empty element named after its file, with the first path segment as app, so
                // /alpha/config.xml returns <config app="alpha"/>.
                var body = path == "/site_config.xml"
                    ? "<site_config><app code=\"alpha\" config_hash=\"" + _alphaConfigHash + "\" runtime_hash=\"r1\"/><app code=\"beta\" config_hash=\"c2\" runtime_hash=\"r2\"/></site_config>"
                    : "<" + Path.GetFileNameWithoutExtension(path) + " app=\"" + path.Split('/')[1] + "\"/>";
                // Paths under /missing/ still get a body, but with status 404, to exercise the
                // error-status case.
                context.Response.StatusCode = path.StartsWith("/missing/") ? 404 : 200;
                var bytes = Encoding.UTF8.GetBytes(body);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// Stops the listener; some tests also close it early so that feed requests are refused.
        /// </summary>
        public void Dispose()
        {
            _feed.Close();
        }

        /// <summary>
        /// Runs one reload through the kernel and returns every recorded worker, including those
        /// launched in earlier reloads.
        /// </summary>
        private static List<WorkerRuntimeInfoDto> ReloadAndGetWorkers(StandardKernel kernel)
        {
            kernel.Get<IAppServer>().Reload();
            return kernel.Get<IRunningWorkersRepository>().All().ToList();
        }

        /// <summary>
        /// Polls up to 50 times at 100 ms, about 5 seconds, until workers.log holds the line key,
        /// code, runtime hash, config hash expected from the launched worker, then asserts that
        /// line.
        /// </summary>
        private static void AssertWorkerLogged(WorkerRuntimeInfoDto worker)
        {
            var line = worker.InstanceKey + " " + worker.Config.ProcessCode + " " + worker.Config.RuntimeHash + " " + worker.Config.ConfigHash;
            for (var i = 0; i < 50 && !(File.Exists("workers.log") && File.ReadAllLines("workers.log").Contains(line)); i++)
                Thread.Sleep(100);
            Assert.Contains(line, File.ReadAllLines("workers.log"));
        }

        [Fact]
        public void ReloadLaunchesEachNewConfigOnceAsThisEndPoint()
        {
            var kernel = new StandardKernel(new AppServerDomainIoCBindings());

            // The first reload launches one worker per listed app, in site order.
            var workers = ReloadAndGetWorkers(kernel);
            Assert.Equal(new[] { "alpha c1 r1", "beta c2 r2" }, workers.Select(w => w.Config.ProcessCode + " " + w.Config.ConfigHash + " " + w.Config.RuntimeHash));
            // ConfigXml comes from the feed, where /alpha/config.xml returns an element with
            // app="alpha".
            Assert.Equal("alpha", (string)workers[0].Config.ConfigXml.Attribute("app"));
            workers.ForEach(AssertWorkerLogged);

            // A second reload with unchanged hashes launches nothing, so the count stays 2.
            Assert.Equal(2, ReloadAndGetWorkers(kernel).Count);

            // Changing alpha's config hash makes the site list alpha c1b r1, which matches no
            // running worker.
            _alphaConfigHash = "c1b";
            // The third reload appends exactly one worker after the two old ones, and the old
            // alpha entry remains.
            var relaunched = ReloadAndGetWorkers(kernel).Skip(2).Single();
            Assert.Equal("alpha c1b", relaunched.Config.ProcessCode + " " + relaunched.Config.ConfigHash);
            // Each launch gets a fresh GUID key.
            Assert.DoesNotContain(relaunched.InstanceKey, workers.Select(w => w.InstanceKey));
            AssertWorkerLogged(relaunched);

            // The new hash reaches the feed as a query parameter.
            Assert.Contains("/alpha/config.xml?hash=c1b", _requests);
            Assert.Contains("/beta/runtime.xml?hash=r2", _requests);
            var endpoint = XElement.Load(Path.Combine(AppContext.BaseDirectory, "endpoint.xml"));
            // Every feed request must carry Basic credentials built from the id and certificate in
            // endpoint.xml.
            var expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(endpoint.Attribute("id").Value + ":" + endpoint.Attribute("certificate").Value));
            Assert.All(_authorizations, authorization => Assert.Equal(expected, authorization));
        }

        [Fact]
        public void ReloadLaunchesFromTheCacheWhenTheFeedIsSilent()
        {
            // The first run, with the feed up, fills the file cache with site, config and runtime
            // XML.
            ReloadAndGetWorkers(new StandardKernel(new AppServerDomainIoCBindings()));
            // Once the listener is closed, feed calls fail without an HTTP answer, so
            // FeedDoesRespond stays false and reads fall back to the cache.
            _feed.Close();

            // A new kernel builds a new service provider with no recorded workers, so both apps
            // launch again from cached content.
            var workers = ReloadAndGetWorkers(new StandardKernel(new AppServerDomainIoCBindings()));

            Assert.Equal(new[] { "alpha c1 r1", "beta c2 r2" }, workers.Select(w => w.Config.ProcessCode + " " + w.Config.ConfigHash + " " + w.Config.RuntimeHash));
            // The runtime XML served from the cache matches what the feed returned for
            // /beta/runtime.xml.
            Assert.Equal("beta", (string)workers[1].Config.RuntimeXml.Attribute("app"));
        }

        [Fact]
        public void FeedAnswersOnAnyStatusButNotWhenRefused()
        {
            // Resolves the web repository directly from the bindings so the test can observe
            // FeedDoesRespond.
            var web = new StandardKernel(new AppServerDomainIoCBindings()).Get<WebRawWrokerConfigsRepository>();

            // A 404 throws, yet counts as an answer because the exception carries a status code.
            Assert.ThrowsAny<Exception>(() => web.GetAppConfigXml("missing", "h1"));
            Assert.True(web.FeedDoesRespond);

            _feed.Close();
            // A refused connection throws without a status code, which leaves the flag false.
            Assert.ThrowsAny<Exception>(() => web.GetSiteConfigXml());
            Assert.False(web.FeedDoesRespond);
        }
    }
}
