/*
 * Checks that the phone-number helpers parse with a given region and give null or false for
 * unparsable, empty, null or too-short input. It also checks that shutdown pipe names take the
 * form "app [args] {id} shutdown", that the args can be read back from them, and that a client
 * connecting to a server runs the server's action.
 */
using System.Threading;
using Utilities;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 004 Utilities: the phone-number rules (libphonenumber) and the named pipe through which one
    /// running instance shuts another down.
    /// </summary>
    public class UtilitiesTests
    {
        [Fact]
        public void Phone_numbers_are_parsed_with_the_given_region()
        {
            Assert.Equal("+27821234567", "082 123 4567".PhoneNumberToE164("ZA"));
            Assert.Equal("+27 82 123 4567", "082 123 4567".PhoneNumberToInternational("ZA"));
            // The leading +27 wins over the GB region, and the national number comes back as an
            // unsigned integer without its leading zero.
            Assert.Equal(821234567UL, "+27 82 123 4567".PhoneNumberToNational("GB"));
            Assert.True("082 123 4567".IsPossiblePhoneNumber("ZA"));
        }

        [Fact]
        public void Unparsable_or_empty_phone_numbers_give_null()
        {
            Assert.Null("not a number".PhoneNumberToE164("ZA"));
            Assert.Null("".PhoneNumberToInternational("ZA"));
            Assert.Null(((string)null).PhoneNumberToNational("ZA"));
            Assert.False("12".IsPossiblePhoneNumber("ZA"));
        }

        [Fact]
        public void Shutdown_pipe_names_carry_the_instance_args_back()
        {
            string name = PipeHelper.InitPipeName_Shutdown("ePOS", "\"restaurant\"");
            // Building the name also stores it as the current shutdown pipe name.
            Assert.Equal(name, PipeHelper.CURRENT_PIPENAME_SHUTDOWN);
            Assert.StartsWith("ePOS [\"restaurant\"] {", name);
            Assert.EndsWith("} shutdown", name);
            // The name with no bracketed args is skipped, so three names give two args.
            Assert.Equal(new[] { "\"restaurant\"", "kds" }, PipeHelper.ExtractAppsArgsFromPipeNames(new[] { name, "ePOS [kds] {x} shutdown", "ePOS {y} shutdown" }));
            // Empty input gives null, not an empty array.
            Assert.Null(PipeHelper.ExtractAppsArgsFromPipeNames(new string[0]));
        }

        [Fact]
        public void A_client_connecting_to_the_shutdown_pipe_runs_the_servers_action()
        {
            // A fresh Guid gives each run its own pipe name.
            string name = PipeHelper.PreparePipeName("eposTest", "service", System.Guid.NewGuid(), PipeHelper.shutdown_suffix);
            using (var called = new ManualResetEventSlim())
            {
                PipeHelper.StartPipeServer(name, () => called.Set());
                PipeHelper.StartPipeClient(name);
                // The 10-second limit makes the test fail instead of hanging if the action never
                // runs.
                Assert.True(called.Wait(10000));
            }
        }
    }
}
