/*
 * Builds the list of port services this product offers by checking feature flags through the
 * product manager, then passes the list to the base class to register.
 */
using System.Collections.Generic;
using System.ComponentModel;

using Ion.Framework;
using Ion.Framework.Core;
using Ion.Framework.Interfaces;
using Ion.Framework.Service;

using Ion.Services.Ports.Serial;

namespace Ion.Services.Ports
{
    /// <summary>
    /// Registers the port IonServices supported by the product.
    /// </summary>    
    [DisplayName("Media Services Providers")]
    [Description("Publish and register all media services")]
    [ServiceIdentifier("PortServicesProviders")]
    [ServiceCategory("02D4E93E-7FE6-4cbd-A2E2-A20D134A2233")]
    [ServiceVersion("1.0")]
    public class ServiceProvider : BaseServiceProvider
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceProvider"/> class.
        /// </summary>
        public ServiceProvider()
            : base("PortServicesProviders")
        {
        }
        
        /// <summary>
        /// Each service is constructed only when its feature, or one of its two alternative
        /// features, is reported supported. Because of the == true comparisons, any other result
        /// skips it. The list order follows the checks: serial, CAN, I2C, input pins, IO, PWM, PTZ,
        /// interpreter, payload and PTZ keyboard.
        /// </summary>
        public override void RegisterServices()
        {
            List<IService> list = new List<IService>();
            IProductManager productManager = ProductManager.GetInstance();
            if (productManager.IsFeatureSupported("serial.port") == true)
            {
                list.Add(new SerialPortManager());
            }
            if (productManager.IsFeatureSupported("canbus") == true)
                list.Add(new CanBusManager());
            if (productManager.IsFeatureSupported("i2cbus") == true)
                list.Add(new I2cBusManager());

            // This is the same pair of features InputPinManager.IsServiceEnabled checks, so a
            // manager built here also reports itself enabled.
            if (productManager.IsFeatureSupported("input.pin") == true ||
                productManager.IsFeatureSupported("ip.camera.input.pin") == true)
                list.Add(new InputPinManager());

            if ((productManager.IsFeatureSupported("output.relay") == true ||
                productManager.IsFeatureSupported("ip.camera.output.relay") == true))
                list.Add(new IO.IOManager());

            if (productManager.IsFeatureSupported("pwmoutput.pin") == true)
                list.Add(new Pwm.PwmManager());

            if (productManager.IsFeatureSupported("ptz") == true)
                list.Add(new Ptz.PtzManager());

            if ((productManager.IsFeatureSupported("oem.look.encoder") == true ||
                productManager.IsFeatureSupported("serial.port.interpreter") == true))
                list.Add(new Interpreter.InterpreterManager());

            if (productManager.IsFeatureSupported("payload") == true)
                list.Add(new Payload.PayloadManager());
            if (productManager.IsFeatureSupported("ptz.keyboard") == true)
                list.Add(new PtzKeyboard.PtzKeyboardManager());

            RegisterServices(list);
        }
    }
}
