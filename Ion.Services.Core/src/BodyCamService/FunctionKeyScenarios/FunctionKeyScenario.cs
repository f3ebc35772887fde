/*
 * Base class for function-key scenarios. It stores the scenario identifier, dock state and
 * description, and gives derived scenarios lazily resolved access to the system service, the
 * BodyCam service, the display screens and the service manager. The default CanHandle matches
 * nothing and the default Run does nothing, so a derived scenario must override both for it to
 * have any effect. The base leaves m_Description null, and each derived scenario shown fills it in
 * its constructor.
 */
using System.Collections.Generic;
using Ion.Framework.Core;
using Ion.Services.Core.BodyCamService.Common;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Interfaces;
using Ion.Services.Core.BodyCamService.FunctionKeyScenarios.Utils;

namespace Ion.Services.Core.BodyCamService.FunctionKeyScenarios
{
    public class FunctionKeyScenario : IFunctionKeyScenario
    {
        private ISystemService m_SystemService;
        private IBodyCamService m_BodyCamService;
        private IBodyCamDisplayScreens m_Display;
        private IServiceManager m_ServiceManager;
        private string m_Identifier;
        /// <summary>
        /// Set from outside through Docked; derived CanHandle checks read it directly to exclude or
        /// change gestures while docked.
        /// </summary>
        protected bool m_Docked = false;

        protected IFKScenarioDescription m_Description;

        public FunctionKeyScenario(string identifier)
        {
            m_Identifier = identifier;
        }

        public string Identifier
        {
            get { return m_Identifier; }
        }

        public bool Docked
        {
            get { return m_Docked; }
            set { m_Docked = value; }
        }


        public virtual bool CanHandle(IList<FunctionKeyState> fkStates, double delay)
        {
            return false;
        }

        public virtual void Run(IList<FunctionKeyState> fkStates)
        { }

        /// <summary>
        /// Despite its name, this is a property, and its setter can replace the description that a
        /// constructor built.
        /// </summary>
        public virtual IFKScenarioDescription GetFKScenarioDescription
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        public ISystemService System
        {
            get
            {
                // Cached after the first non-null lookup; a null result is looked up again on the
                // next access.
                if (m_SystemService == null)
                {
                    m_SystemService = ServiceManager.GetInstance().GetService("SystemService") as ISystemService;
                }
                return m_SystemService;
            }
        }


        public IBodyCamService BodyCam
        {
            get
            {
                // With the bodycamv3 feature, the scenarios use BodyCam2025Service; without it,
                // they use BodyCamService. A found service is kept for the life of the instance,
                // while a null result is looked up again on each access.
                if (m_BodyCamService == null)
                {
                    // Find which BodyCam is available based on features
                    if (ProductManager.GetInstance().IsFeatureSupported("bodycamv3").Value)
                    {
                        m_BodyCamService = ServiceManager.GetInstance().GetService("BodyCam2025Service") as IBodyCamService;
                    }
                    else
                    {
                        m_BodyCamService = ServiceManager.GetInstance().GetService("BodyCamService") as IBodyCamService;
                    }
                    
                }

                return m_BodyCamService;
            }
        }

        public IBodyCamDisplayScreens Display
        {
            get
            {
                // Wraps the shared BodyCamDisplayScreens singleton; caching only saves repeated
                // GetInstance calls.
                if (m_Display == null)
                {
                    m_Display = BodyCamDisplayScreens.GetInstance();
                }

                return m_Display;
            }
        }

        public IServiceManager Service
        {
            get
            {
                if (m_ServiceManager == null)
                {
                    m_ServiceManager = ServiceManager.GetInstance();
                }

                return m_ServiceManager;
            }
        }

    }
}
