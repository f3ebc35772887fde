// Plain stand-in for the HyperV wrapper (namespace HyperV) that drives the Hyper-V virtual machine
// management service (VMMS) of a Windows host. No registry serves it, and a Hyper-V host is a
// whole host program that is not rebuilt here: this file holds only the members
// Ion.Services.Extensions' VmExtensionLifecycleManager calls. VMMS keeps the machines it is asked
// to create in memory and moves them between the states the calls name; no virtual machine runs.
// The host's virtual switches, which the cmdlets of the powershell.exe stand-in (PowerShell/) make
// and list in their own process, are kept in a file both read (VirtualSwitches).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace HyperV
{
    /// <summary>
    /// State of a virtual machine as the management service reports it.
    /// </summary>
    public enum VirtualMachineState
    {
        Unknown,
        Creating,
        Starting,
        Running,
        Pausing,
        Paused,
        Resuming,
        Saving,
        Saved,
        ShuttingDown,
        Off
    }

    /// <summary>
    /// What the host does with a running machine when it stops.
    /// </summary>
    public enum AutomaticStopAction
    {
        Off,
        Save,
        ShutDown
    }

    /// <summary>
    /// Secure boot template of a generation 2 machine.
    /// </summary>
    public enum SecureBootTemplate
    {
        MicrosoftWindows,
        MicrosoftUEFICertificateAuthority,
        OpenSourceShieldedVM
    }

    /// <summary>
    /// A MAC address given as 12 hexadecimal digits.
    /// </summary>
    public sealed class MacAddress
    {
        public MacAddress(string address)
        {
            if (address == null || address.Length != 12)
            {
                throw new ArgumentException("A MAC address has 12 hexadecimal digits.", nameof(address));
            }

            foreach (char c in address)
            {
                if (!Uri.IsHexDigit(c))
                {
                    throw new ArgumentException("A MAC address has 12 hexadecimal digits.", nameof(address));
                }
            }

            Address = address.ToUpperInvariant();
        }

        public string Address { get; }

        public override string ToString()
        {
            return Address;
        }
    }

    public sealed class VirtualHardDrive
    {
        public string VirtualHardDiskPathToAttach { get; set; }
    }

    public sealed class ScsiController
    {
        public VirtualHardDrive[] Drives { get; } = new VirtualHardDrive[64];
    }

    public sealed class NetworkAdapter
    {
        public string VirtualSwitch { get; set; }

        public MacAddress MacAddress { get; set; }
    }

    public sealed class MemorySettings
    {
        public ulong Minimum { get; set; }

        public ulong Startup { get; set; }

        public ulong Maximum { get; set; }

        public bool DynamicMemoryEnabled { get; set; }
    }

    public sealed class ProcessorSettings
    {
        public ulong Quantity { get; set; } = 1;
    }

    public sealed class AutomaticStopSettings
    {
        public AutomaticStopAction Action { get; set; } = AutomaticStopAction.Save;
    }

    public sealed class SecuritySettings
    {
        public bool SecureBoot { get; set; }

        public SecureBootTemplate SecureBootTemplate { get; set; }
    }

    /// <summary>
    /// Everything a machine is created from: one SCSI controller and one network adapter to start
    /// with.
    /// </summary>
    public sealed class VirtualMachineDefinition
    {
        public VirtualMachineDefinition(string name, string configurationPath)
        {
            Name = name;
            ConfigurationPath = configurationPath;
            ScsiControllers.Add(new ScsiController());
            NetworkAdapters.Add(new NetworkAdapter());
        }

        public string Name { get; }

        public string ConfigurationPath { get; }

        public MemorySettings Memory { get; } = new MemorySettings();

        public ProcessorSettings Processor { get; } = new ProcessorSettings();

        public List<ScsiController> ScsiControllers { get; } = new List<ScsiController>();

        public List<NetworkAdapter> NetworkAdapters { get; } = new List<NetworkAdapter>();

        public AutomaticStopSettings AutomaticStop { get; } = new AutomaticStopSettings();

        public SecuritySettings Security { get; } = new SecuritySettings();
    }

    /// <summary>
    /// A virtual switch of the host: "Internal" (the host's own "Default Switch") or "External",
    /// bound to a network adapter.
    /// </summary>
    public sealed class VirtualSwitch
    {
        public string Name { get; set; }

        public string SwitchType { get; set; }

        public string NetAdapterInterfaceDescription { get; set; }
    }

    /// <summary>
    /// The host's virtual switches: the Default Switch and those made on an adapter, one a line
    /// (name, type, adapter, tab-separated) in "HyperV.VMSwitches" beside the assemblies, where the
    /// management service and the cmdlets' process both find them.
    /// </summary>
    public static class VirtualSwitches
    {
        public const string DefaultSwitchName = "Default Switch";

        private static string FilePath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HyperV.VMSwitches");

        public static List<VirtualSwitch> Get()
        {
            List<VirtualSwitch> switches = new List<VirtualSwitch> { new VirtualSwitch { Name = DefaultSwitchName, SwitchType = "Internal" } };
            if (File.Exists(FilePath))
            {
                switches.AddRange(File.ReadAllLines(FilePath).Select(line => line.Split('\t')).Where(fields => fields.Length == 3)
                    .Select(fields => new VirtualSwitch { Name = fields[0], SwitchType = fields[1], NetAdapterInterfaceDescription = fields[2] }));
            }
            return switches;
        }

        /// <summary>
        /// Makes an external switch on the adapter; a name the host holds already is refused.
        /// </summary>
        public static void AddExternal(string name, string adapterDescription)
        {
            if (Get().Any(existing => string.Equals(existing.Name, name, StringComparison.OrdinalIgnoreCase)))
            {
                throw new InvalidOperationException($"A virtual switch named '{name}' exists already.");
            }
            File.AppendAllText(FilePath, name + "\tExternal\t" + adapterDescription + Environment.NewLine);
        }
    }

    /// <summary>
    /// The virtual machine management service of a host. Each call on a machine the service does
    /// not hold throws, as the host's service does.
    /// </summary>
    public sealed class VMMS : IDisposable
    {
        private readonly Dictionary<string, VirtualMachineState> m_Machines =
            new Dictionary<string, VirtualMachineState>(StringComparer.OrdinalIgnoreCase);

        public VMMS(string host)
        {
            Host = host;
        }

        public string Host { get; }

        public void CreateVirtualMachine(VirtualMachineDefinition definition)
        {
            lock (m_Machines)
            {
                if (m_Machines.ContainsKey(definition.Name))
                {
                    throw new InvalidOperationException($"A virtual machine named '{definition.Name}' exists already.");
                }

                List<VirtualSwitch> switches = VirtualSwitches.Get();
                foreach (NetworkAdapter adapter in definition.NetworkAdapters)
                {
                    if (!switches.Any(existing => string.Equals(existing.Name, adapter.VirtualSwitch, StringComparison.OrdinalIgnoreCase)))
                    {
                        throw new InvalidOperationException($"No virtual switch named '{adapter.VirtualSwitch}'.");
                    }
                }

                m_Machines[definition.Name] = VirtualMachineState.Off;
            }
        }

        public void StartVirtualMachine(string name)
        {
            SetState(name, VirtualMachineState.Running);
        }

        public void ShutDownVirtualMachine(string name)
        {
            SetState(name, VirtualMachineState.Off);
        }

        public void TurnOffVirtualMachine(string name)
        {
            SetState(name, VirtualMachineState.Off);
        }

        public void DeleteVirtualMachine(string name)
        {
            lock (m_Machines)
            {
                if (!m_Machines.Remove(name))
                {
                    throw new InvalidOperationException($"No virtual machine named '{name}'.");
                }
            }
        }

        public VirtualMachineState GetVirtualMachineState(string name)
        {
            lock (m_Machines)
            {
                if (!m_Machines.TryGetValue(name, out VirtualMachineState state))
                {
                    throw new InvalidOperationException($"No virtual machine named '{name}'.");
                }

                return state;
            }
        }

        public void Dispose()
        {
        }

        private void SetState(string name, VirtualMachineState state)
        {
            lock (m_Machines)
            {
                if (!m_Machines.ContainsKey(name))
                {
                    throw new InvalidOperationException($"No virtual machine named '{name}'.");
                }

                m_Machines[name] = state;
            }
        }
    }
}
