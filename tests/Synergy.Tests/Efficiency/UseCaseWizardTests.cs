/*
 * Checks two parts of the efficiency use-case wizard. A default instance name takes the lowest
 * unused number after the base name. A new workload runs through the options, start and
 * type-selection pages, then through pages built for the chosen type, and cancelling drops the
 * current use case.
 */
using System.Linq;
using GaldaLor.Synergy.EfficiencyPlugin.Interface;
using GaldaLor.Synergy.EfficiencyPlugin.Logic;
using Xunit;

namespace GaldaLor.Synergy.Tests.Efficiency
{
    public class UseCaseWizardTests
    {
        [Fact]
        public void DefaultNameTakesTheFirstFreeNumber()
        {
            // With 1 and 2 already taken, the first free number is 3.
            var taken = new IUseCase[] { new ExchangeUseCase("Exchange 1"), new ExchangeUseCase("Exchange 2") };

            Assert.Equal("Exchange 3", UseCaseWizard.GenerateDefaultUseCaseInstanceName(new ExchangeUseCase("Exchange"), taken));
        }

        [Fact]
        public void NewWorkloadWalksOptionsStartTypeThenTheChosenTypesPages()
        {
            var engine = EfficiencyEngineTests.NewEngine();
            // The factory's lambda ignores the name it is given, yet the instance ends up as "File
            // Sharing 1", so the wizard sets the name after creation.
            var factory = new UseCaseFactory("File Sharing", name => new FileSharingUseCase());
            engine.UseCaseFactories = new[] { factory };

            using (var wizard = new UseCaseWizard(engine))
            {
                Assert.IsType<SolutionOptionsPage>(wizard.ActivePage);
                wizard.Next();
                Assert.IsType<StartPage>(wizard.ActivePage);
                wizard.Next();
                var selection = Assert.IsType<UseCaseTypeSelectionPage>(wizard.ActivePage);

                // Selecting a type moves the wizard on by itself; no Next call is needed before
                // the property page is active.
                selection.SelectUseCaseType(factory);

                Assert.IsType<UseCasePropertyPage>(wizard.ActivePage);
                Assert.Equal("File Sharing 1", wizard.CurrentUseCase.Name);
                // Pages holds the whole sequence built for the chosen type, not only the pages
                // visited, so its last page can be checked without stepping there.
                Assert.Equal(7, wizard.Pages.OfType<StorageTechPropertyPage>().Count());
                Assert.IsType<FinishPage>(wizard.Pages.Last());

                wizard.Cancel();
                Assert.Null(wizard.CurrentUseCase);
            }
        }
    }
}
