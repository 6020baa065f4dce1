/*
 * Tests the plumbing system definition, the schematic pipe and its style through their wrappers.
 * Where a wrapper has no getter, Host.StateOf reads the native object's state directly, and some
 * tests also seed that state (such as curves) before calling wrapper methods. The last test checks
 * that calls the native side refuses reach the caller as a StatusException from Interop.Check,
 * with the native state left unchanged.
 */
using System;
using Autodesk.Aec.Building.DatabaseServices;
using Autodesk.Aec.Building.Plumbing.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Xunit;

namespace PlumbingDatabaseServices.Tests
{
    public class SystemAndSchematicTests
    {
        [Fact]
        public void EachElbowSetterMakesItsElbowTheOnlyDefault()
        {
            using (PlumbingSystemDefinition system = Host.Create<PlumbingSystemDefinition>())
            {
                // setters and defaults are in the same order, so index i in one array matches
                // index i in the other.
                Action[] setters =
                {
                    system.SetElbowDefaultMitered, system.SetElbowDefaultShortRadiused, system.SetElbowDefaultStandardRadiused,
                    system.SetElbowDefaultLongRadiused, system.SetElbowDefaultChamfered
                };
                Func<bool>[] defaults =
                {
                    () => system.IsElbowDefaultMitered, () => system.IsElbowDefaultShortRadiused, () => system.IsElbowDefaultStandardRadiused,
                    () => system.IsElbowDefaultLongRadiused, () => system.IsElbowDefaultChamfered
                };
                // This order makes each setter run after a different elbow was the default. For
                // example, after index 3 and then index 1, only IsElbowDefaultShortRadiused may be
                // true.
                foreach (int set in new[] { 3, 1, 4, 0, 2 })
                {
                    setters[set]();
                    for (int i = 0; i < defaults.Length; i++)
                    {
                        Assert.Equal(i == set, defaults[i]());
                    }
                }

                // Cleanout is set both ways so that a getter that always returns true, or always
                // false, would fail.
                system.Cleanout = true;
                Assert.True(system.Cleanout);
                system.Cleanout = false;
                Assert.False(system.Cleanout);
            }
        }

        [Fact]
        public void PipeKeepsItsValuesAndOverrides()
        {
            using (SchematicPipe pipe = Host.Create<SchematicPipe>())
            {
                pipe.Size = 0.1;
                pipe.SizeLocked = true;
                pipe.CalculatedSize = 0.2;
                pipe.Slope = 0.3;
                pipe.Flow = 0.4;
                pipe.Velocity = 0.5;
                pipe.UseReferencedGeometry = true;
                // Both sides are object arrays, so one assertion compares doubles and bools
                // together.
                Assert.Equal(new object[] { 0.1, true, 0.2, 0.3, 0.4, 0.5, true },
                    new object[] { pipe.Size, pipe.SizeLocked, pipe.CalculatedSize, pipe.Slope, pipe.Flow, pipe.Velocity, pipe.UseReferencedGeometry });

                pipe.LengthOverride = 12.5;
                Assert.True(pipe.IsLengthOverride);
                Assert.Equal(12.5, pipe.LengthOverride);
                // RemoveLengthOverride is the only way shown to clear the flag that setting
                // LengthOverride turned on.
                pipe.RemoveLengthOverride();
                Assert.False(pipe.IsLengthOverride);

                pipe.SetUseRiseDropElevationOverride(true, false, true);
                // After this call, the end queried with true reports no override and the end
                // queried with false reports one, while the flag for the whole pipe is true.
                Assert.False(pipe.IsRiseDropElevationOverrideAt(true));
                Assert.True(pipe.IsRiseDropElevationOverrideAt(false));
                Assert.True(pipe.IsRiseDropElevationOverride);
                pipe.SetRiseDropElevationOverride(3.0, false);
                // Only the second slot of the native RiseDropElevation takes 3.0, and the first
                // slot stays 0.0.
                Assert.Equal(new[] { 0.0, 3.0 }, Host.StateOf<NativeSchematicPipe>(pipe).RiseDropElevation);
                pipe.SetUseRiseDropElevationOverride(false, true, true);
                Assert.False(pipe.IsRiseDropElevationOverride);
            }
        }

        [Fact]
        public void PipeCurvesAreCountedSortedRemovedAndGiveNodes()
        {
            using (SchematicPipe pipe = Host.Create<SchematicPipe>())
            {
                NativeSchematicPipe state = Host.StateOf<NativeSchematicPipe>(pipe);
                // The curves are added as start and end pairs straight into native state, out of
                // order, so sorting has work to do.
                state.Curves.AddRange(new[] { (5.0, 8.0), (0.0, 5.0), (8.0, 10.0) });
                Assert.Equal(3, pipe.CurveCount);

                pipe.SortCurvesStartToEnd();
                pipe.UpdateNodes();
                // After sorting, the curves run (0,5), (5,8), (8,10), and the nodes list each
                // shared end once: 0, 5, 8, 10.
                Assert.Equal(new[] { 0.0, 5.0, 8.0, 10.0 }, state.Nodes);

                pipe.RemoveCurveAt(0);
                // Removing index 0 of the sorted list drops (0,5), so (5,8) moves to the front.
                Assert.Equal((5.0, 8.0), state.Curves[0]);
                pipe.RemoveAllCurves();
                Assert.Equal(0, pipe.CurveCount);
            }
        }

        [Fact]
        public void StyleKeepsCrossingAndConnection()
        {
            using (SchematicPipeStyle style = Host.Create<SchematicPipeStyle>())
            {
                // The enum values are cast from plain numbers, and the test checks only that they
                // come back unchanged.
                style.CrossingType = (SchematicCrossingType)2;
                style.CrossingSize = 0.25;
                style.ConnectionType = (ConnectionType)3;

                Assert.Equal((SchematicCrossingType)2, style.CrossingType);
                Assert.Equal(0.25, style.CrossingSize);
                Assert.Equal((ConnectionType)3, style.ConnectionType);
            }
        }

        [Fact]
        public void StyleHoldsEachStandardSizeOnce()
        {
            using (SchematicPipeStyle style = Host.Create<SchematicPipeStyle>())
            {
                Assert.False(style.HasStandardSizes);
                style.AddSize(0.5);
                style.AddSize(0.75);
                Assert.True(style.HasStandardSizes);
                style.RemoveSize(0.5);
                // Removing 0.5 leaves only 0.75, read from the native size list.
                Assert.Equal(new[] { 0.75 }, Host.StateOf<NativeSchematicPipeStyle>(style).Sizes);
                style.RemoveAllSizes();
                Assert.False(style.HasStandardSizes);
            }
        }

        [Fact]
        public void RefusedNativeCallsThrowThroughInteropCheck()
        {
            using (SchematicPipe pipe = Host.Create<SchematicPipe>())
            using (SchematicPipeStyle style = Host.Create<SchematicPipeStyle>())
            {
                Host.StateOf<NativeSchematicPipe>(pipe).Curves.Add((0.0, 1.0));
                // With one curve, index 1 is out of range, so the native call fails with a status
                // and Interop.Check turns it into a StatusException. The curve count stays 1.
                Assert.Throws<StatusException>(() => pipe.RemoveCurveAt(1));
                Assert.Equal(1, pipe.CurveCount);

                style.AddSize(0.5);
                // Adding a size already in the list is refused, and so is removing one that is not
                // in it, in the next line.
                Assert.Throws<StatusException>(() => style.AddSize(0.5));
                Assert.Throws<StatusException>(() => style.RemoveSize(0.75));
                // The size list still holds just 0.5, so neither refused call changed it.
                Assert.Equal(new[] { 0.5 }, Host.StateOf<NativeSchematicPipeStyle>(style).Sizes);
            }
        }
    }
}
