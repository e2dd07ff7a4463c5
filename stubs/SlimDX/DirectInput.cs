// Stand-in for SlimDX's DirectInput (SlimDX.dll, Windows only, served by no package registry) and for
// one game controller, a device. It holds only the members SB_Joystick calls. The environment variable
// JOYSTICK_FILE names a text file that describes the attached controller (see sample-device.txt); where
// it is unset or the file does not exist, no controller is attached. On Windows the extension is built
// against the real SlimDX.dll instead.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace SlimDX.DirectInput
{
    public enum DeviceClass
    {
        GameController
    }

    public enum DeviceEnumerationFlags
    {
        AttachedOnly
    }

    [Flags]
    public enum ObjectDeviceType
    {
        Axis = 1
    }

    public class DeviceInstance
    {
        public Guid InstanceGuid { get; internal set; }
    }

    public class DeviceObjectInstance
    {
        public ObjectDeviceType ObjectType { get; internal set; }
    }

    public class Capabilities
    {
        public int AxesCount { get; internal set; }
        public int ButtonCount { get; internal set; }
        public int PovCount { get; internal set; }
        public int FirmwareRevision { get; internal set; }
    }

    public class DirectInput
    {
        /// <summary>
        /// The instance of the one controller that the device file describes.
        /// </summary>
        private static readonly Guid ControllerGuid = Guid.NewGuid();

        /// <summary>
        /// Finds the controller when JOYSTICK_FILE names an existing file, else none.
        /// </summary>
        public IList<DeviceInstance> GetDevices(DeviceClass deviceClass, DeviceEnumerationFlags enumerationFlags)
        {
            // The class and flags are ignored in this stub; SlimDX enumerates only devices that
            // match them.
            List<DeviceInstance> devices = new List<DeviceInstance>();
            if (File.Exists(Joystick.DeviceFile))
                devices.Add(new DeviceInstance { InstanceGuid = ControllerGuid });
            return devices;
        }
    }

    public class Joystick : IDisposable
    {
        /// <summary>
        /// The axis range of this handle, DirectInput's default 0..65535 until one is set.
        /// </summary>
        private int[] m_range = { 0, 65535 };
        private bool m_acquired;

        /// <summary>
        /// Both arguments are ignored in this stub; SlimDX opens the device that the GUID names.
        /// </summary>
        public Joystick(DirectInput directInput, Guid instanceGuid)
        {
        }

        public void Acquire()
        {
            m_acquired = true;
        }

        public void Unacquire()
        {
            m_acquired = false;
        }

        public void Dispose()
        {
            // Here Dispose only unacquires; SlimDX also releases the device.
            m_acquired = false;
        }

        /// <summary>
        /// What the controller has, as the device file gives it.
        /// </summary>
        public Capabilities Capabilities
        {
            get
            {
                Dictionary<string, string> device = ReadDevice();
                return new Capabilities
                {
                    AxesCount = JoystickState.AxisNames.Count(device.ContainsKey) + Numbers(device, "Sliders").Length,
                    ButtonCount = Numbers(device, "Buttons").Length,
                    PovCount = Numbers(device, "PointOfViewControllers").Length,
                    FirmwareRevision = Numbers(device, "FirmwareRevision").FirstOrDefault()
                };
            }
        }

        /// <summary>
        /// One object flagged as an axis for each axis and slider.
        /// </summary>
        public IList<DeviceObjectInstance> GetObjects()
        {
            return Enumerable.Range(0, Capabilities.AxesCount).Select(i => new DeviceObjectInstance { ObjectType = ObjectDeviceType.Axis }).ToList();
        }

        public ObjectProperties GetObjectPropertiesById(int objectId)
        {
            // The ID is ignored: these properties set the range of every axis, unlike DirectInput,
            // where they reach only the object the ID names.
            return new ObjectProperties(this);
        }

        /// <summary>
        /// Reads the device file anew and maps every axis and slider from 0..65535 onto the axis range.
        /// </summary>
        public JoystickState GetCurrentState()
        {
            if (!m_acquired)
                throw new InvalidOperationException("The device is not acquired.");
            Dictionary<string, string> device = ReadDevice();
            JoystickState state = new JoystickState();
            foreach (string axis in JoystickState.AxisNames.Where(device.ContainsKey))
                state.m_axes[axis] = Scale(Numbers(device, axis)[0]);
            state.m_sliders = Numbers(device, "Sliders").Select(Scale).ToArray();
            state.m_buttons = Numbers(device, "Buttons").Select(button => button == 1).ToArray();
            state.m_povs = Numbers(device, "PointOfViewControllers");
            return state;
        }

        internal static string DeviceFile
        {
            get
            {
                return Environment.GetEnvironmentVariable("JOYSTICK_FILE");
            }
        }

        /// <summary>
        /// Sets the range of every axis; like DirectInput, it refuses while the handle is acquired.
        /// </summary>
        internal void SetRange(int minimum, int maximum)
        {
            if (m_acquired)
                throw new InvalidOperationException("The device is acquired.");
            m_range = new[] { minimum, maximum };
        }

        /// <summary>
        /// Maps a raw position onto this handle's range.
        /// </summary>
        private int Scale(int raw)
        {
            return m_range[0] + (int)(((long)raw * (m_range[1] - m_range[0]) + 32767) / 65535);
        }

        /// <summary>
        /// The device file's Name=value lines.
        /// </summary>
        private static Dictionary<string, string> ReadDevice()
        {
            return File.ReadAllLines(DeviceFile)
                .Where(line => line.Contains("="))
                .ToDictionary(line => line.Substring(0, line.IndexOf('=')).Trim(), line => line.Substring(line.IndexOf('=') + 1));
        }

        /// <summary>
        /// The comma-separated numbers of one line, none where the line is missing.
        /// </summary>
        private static int[] Numbers(Dictionary<string, string> device, string name)
        {
            string value;
            if (!device.TryGetValue(name, out value))
                return new int[0];
            return value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(number => int.Parse(number.Trim())).ToArray();
        }
    }

    public class ObjectProperties
    {
        private readonly Joystick m_joystick;

        internal ObjectProperties(Joystick joystick)
        {
            m_joystick = joystick;
        }

        public void SetRange(int lowerRange, int upperRange)
        {
            m_joystick.SetRange(lowerRange, upperRange);
        }
    }

    public class JoystickState
    {
        internal static readonly string[] AxisNames = typeof(JoystickState).GetProperties().Select(property => property.Name).ToArray();
        internal Dictionary<string, int> m_axes = new Dictionary<string, int>();
        internal bool[] m_buttons = new bool[0];
        internal int[] m_sliders = new int[0], m_povs = new int[0];

        public int X { get { return Axis(); } }
        public int Y { get { return Axis(); } }
        public int Z { get { return Axis(); } }
        public int RotationX { get { return Axis(); } }
        public int RotationY { get { return Axis(); } }
        public int RotationZ { get { return Axis(); } }
        public int TorqueX { get { return Axis(); } }
        public int TorqueY { get { return Axis(); } }
        public int TorqueZ { get { return Axis(); } }
        public int ForceX { get { return Axis(); } }
        public int ForceY { get { return Axis(); } }
        public int ForceZ { get { return Axis(); } }
        public int AccelerationX { get { return Axis(); } }
        public int AccelerationY { get { return Axis(); } }
        public int AccelerationZ { get { return Axis(); } }
        public int AngularAccelerationX { get { return Axis(); } }
        public int AngularAccelerationY { get { return Axis(); } }
        public int AngularAccelerationZ { get { return Axis(); } }
        public int AngularVelocityX { get { return Axis(); } }
        public int AngularVelocityY { get { return Axis(); } }
        public int AngularVelocityZ { get { return Axis(); } }

        public bool[] GetButtons()
        {
            return m_buttons;
        }

        public int[] GetSliders()
        {
            return m_sliders;
        }

        public int[] GetPointOfViewControllers()
        {
            return m_povs;
        }

        /// <summary>
        /// The position of the axis that the calling property names; 0 where the controller lacks it.
        /// </summary>
        private int Axis([CallerMemberName] string name = null)
        {
            int position;
            return m_axes.TryGetValue(name, out position) ? position : 0;
        }
    }
}
