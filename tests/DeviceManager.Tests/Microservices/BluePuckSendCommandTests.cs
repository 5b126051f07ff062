using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using DeviceManager.Tests.LanlaDor;
using JalnotorCommunicationLibrary.Microservices.Communication;
using JalnotorTagClassLibrary.JalnotorTags;
using JalnotorTagClassLibrary.JalnotorTags.Bluetooth;
using LanlaDor.Controller;
using LanlaDor.Controller.Mapping;
using LanlaDor.Controller.StateMachine;
using LanlaDor.Controller.StateMachine.BluePuck;
using LanlaDor.Controller.StateMachineUpdate;
using Xunit;

namespace DeviceManager.Tests.Microservices
{
    /// <summary>
    /// Runs alone, after the other collections: it sets the advertisement file the BLE radio
    /// stand-in plays, which the service tests set too, and uses the program's singletons.
    /// </summary>
    [CollectionDefinition(NAME, DisableParallelization = true)]
    public class MicroserviceCollection : ICollectionFixture<LanlaDorRoot>
    {
        public const string NAME = "Microservices";
    }

    /// <summary>
    /// A BluePuck send-command step on a tag the Bluetooth microservice hears, as the mass
    /// production runs it: the answer of the tag comes back as the step's progress and the
    /// operator's mark ends the step.
    /// </summary>
    [Collection(MicroserviceCollection.NAME)]
    public class BluePuckSendCommandTests
    {
        private const string STR_MAC = "01:23:45:67:89:AE";

        [Fact]
        public void TheTagAnswersTheCommandAndTheOperatorsMarkEndsTheStep()
        {
            string strFile = Path.GetTempFileName();
            File.WriteAllText(strFile, STR_MAC + " -60 020106060950303030340616062A010500\n");
            Environment.SetEnvironmentVariable("DM_BLE_ADVERTISEMENT_FILE", strFile);
            TagProductionController tags = TagProductionController.getInstance();
            ProductionController production = ProductionController.getInstance();
            tags.clearTags();
            tags.addNewTag(TagFactory.getInstance().createInstance(JalnotorTagTechno.Ble, TagBleFactory.KEY_VERSION_4_3_0));
            int iKey = tags.getNextTagKey();
            // as the record step does for the tag it hears
            tags.AssociateIdentifier(iKey, STR_MAC);

            StateMachineContainer container = new StateMachineContainer { StrKey = "ms-c", ERepeatCondition = EnuContainerRepeatCondition.Batch };
            container.TagBatch.liTagKeys.Add(iKey);
            SmiBluePuckSendCommand send = new SmiBluePuckSendCommand { StrKey = "ms-send", StrKeyParent = "ms-c", EParallelStateMachine = EnuParallelStateMachine.Main };
            // the hardware the production wizard offers for a Bluetooth microservice
            send.OMapItem = new ObjectMapItem(EnuTypeMapping.Core) { StrObjectName = MicroserviceConnector.getInstance().get().OfType<MsBluetoothBase>().First().Username };
            production.addStep(container);
            production.addStep(send);
            try
            {
                List<Tuple<int, string>> answers = new List<Tuple<int, string>>();
                bool bResult = false;
                using (AutoResetEvent done = new AutoResetEvent(false))
                {
                    send.evReportProgress += (percentage, o) =>
                    {
                        if (o is Tuple<int, string> answer)
                        {
                            answers.Add(answer);
                            send.setTagValid(answer.Item1, true);
                        }
                    };
                    send.evProgressCompleted += (key, b, o) => { bResult = b; done.Set(); };
                    // a value written, then the tags page's Reset counter, which the tag carries out
                    foreach (string[] command in new[] { new[] { "INTERVAL", "30", "" }, new[] { "RAZ_COUNT", "", "0000" } })
                    {
                        send.StrCommand = command[0];
                        send.StrArgument = command[1];
                        send.StrPassword = command[2];
                        Assert.Equal(StateMachineErrors.I_ERROR_OK, send.StartProcess());
                        Assert.True(done.WaitOne(20000));
                        Assert.True(bResult);
                    }
                }

                Assert.Equal(new[] { Tuple.Create(iKey, "30"), Tuple.Create(iKey, "RAZ_COUNT") }, answers);
                Assert.Equal(ProdResult.EnuProdResultState.ProcessedValid, tags.getTagFromKey(iKey).prodResult.ResultState);
            }
            finally
            {
                production.removeStep("ms-c");
                tags.clearTags();
                Environment.SetEnvironmentVariable("DM_BLE_ADVERTISEMENT_FILE", null);
                File.Delete(strFile);
            }
        }
    }
}
