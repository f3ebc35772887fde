/*
 * Assembles menu components through chained calls: one pending component is configured, then Build
 * checks it, wires its transition request and hands it out while a fresh pending component is
 * made. Component groups can be opened and closed in nested fashion. While a group is open, each
 * built component and each wrap-around or go-back marker is passed to the group's StackUp, and
 * components take their transition request and go-back function from the group. A history stack
 * restores the enclosing group when an inner one is closed. Opening or closing a group resets the
 * pending component so that its go-back target matches the current group.
 */
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Components;
using Ion.Services.Core.PerceptServices.Bwc2025Menu.Interfaces;
using Ion.Services.Core.Oled;
using System;
using System.Collections.Generic;

namespace Ion.Services.Core.PerceptServices.Bwc2025Menu.Pages
{
	internal sealed class MenuPageBuilder
	{
		/// <summary>
		/// The component being configured; Reset disposes it and any settings it holds if it was
		/// never built.
		/// </summary>
		private MenuComponent m_Component;
		private readonly ComponentTransitionRequestDelegate m_DefaultTransitionRequest;
		private readonly GoBackFunctionDelegate m_PageGoBackFunc;

		/// <summary>
		/// Enclosing groups of the open one, restored in reverse order as nested groups are closed.
		/// </summary>
		private readonly Stack<MenuComponentGroup> m_MenuComponentGroupsHistory;
		private MenuComponentGroup m_ComponentGroup;


		public MenuPageBuilder(
			ComponentTransitionRequestDelegate pageTransistionRequest, 
			GoBackFunctionDelegate pageGoBackFunc)
		{
			m_DefaultTransitionRequest = pageTransistionRequest;
			m_ComponentGroup = null;
			m_MenuComponentGroupsHistory = new Stack<MenuComponentGroup>();

			m_PageGoBackFunc = pageGoBackFunc;
			
			// Reset comes last because it reads m_ComponentGroup and m_PageGoBackFunc, which must
			// already be set.
			Reset();
		}

		public IMenuComponent Build()
		{
			if(m_Component.HasDisplay() == false)
			{
				throw new InvalidOperationException("No sense to have a MenuComponent without a display.");
			}

			if (m_ComponentGroup != null){
				
				// Inside a group the component transitions through the group's request rather than
				// the page's, and is added to the group.
				m_Component.AddComponentTransitionRequest(m_ComponentGroup.GetComponentGroupComponentTransition());
				m_ComponentGroup.StackUp(m_Component);
			}
			else{

				m_Component.AddComponentTransitionRequest(m_DefaultTransitionRequest);
			}

			MenuComponent component = m_Component;
			// Cleared before Reset so that Reset's Dispose call does not dispose the component
			// being returned.
			m_Component = null;
			Reset();
			return component;
		}

		private void Reset()
		{
			m_Component?.Dispose();

			// Force the back function to the component group 
			if (m_ComponentGroup != null)
			{
				// The go-back function is fixed when the component is constructed, so a new one is
				// needed whenever the open group changes.
				m_Component = new MenuComponent(m_ComponentGroup.GetGoBackFunction());
			}
			else
			{
				m_Component = new MenuComponent(m_PageGoBackFunc);
			}
		}

		public MenuPageBuilder LinkMenuInteractionToComponent(
			MenuInteraction interaction, IMenuComponent component)
		{
			m_Component.AddMenuComponent(interaction, component, null);
			return this;
		}

		public MenuPageBuilder LinkMenuInteractionToConditionalComponent(
			MenuInteraction interaction, IMenuComponent component, Func<bool> action)
		{
			m_Component.AddMenuComponent(interaction, component, action);
			return this;
		}

		public MenuPageBuilder LinkMenuInteractionToAction(
			MenuInteraction interaction, Action action)
		{
			m_Component.AddMenuAction(interaction, action);
			return this;
		}

		public MenuPageBuilder ActivateTimedTransition(int ms)
		{
			m_Component.ActivateMenuTimedTransition(ms);
			return this;
		}

		public MenuPageBuilder ActivateStayAliveComponent()
		{
			m_Component.ActivateStayAlive();
			return this;
		}

		public MenuPageBuilder ActivateAnimation()
		{
			m_Component.ActivateAnimation();
			return this;
		}

		public MenuPageBuilder MakeUncancellable()
		{
			m_Component.MakeUncancellable();
			return this;
		}

		public MenuPageBuilder MakeUncancellable(Func<bool> condition)
		{
			m_Component.MakeUncancellable(condition);
			return this;
		}

		public MenuPageBuilder ActivateOnEnterAction(Action action)
		{
			m_Component.ActivateOnEnterAction(action);
			return this;
		}

		public MenuPageBuilder ActivateOnExitAction(Action action)
		{
			m_Component.ActivateOnExitAction(action);
			return this;
		}

		public MenuPageBuilder AddDisplay(DisplayScreen displayScreen, RefreshDisplayDelegate refresh = null)
		{
			m_Component.AddDisplay(displayScreen);
			// Passing no refresh sets it to null and replaces any refresh given earlier.
			m_Component.AddDisplayRefresh(refresh);
			return this;
		}

		public IMenuComponent PackageComponentGroupWithGroupFunction(
			Action<MenuPageBuilder, string> groupBuild, string initialLanguage,
			MenuInteraction menuInteraction = MenuInteraction.MenuButtonPressed, IMenuComponent componentLink=null)
		{
			// The group must be open before linking and before the callback builds components, so
			// all of them stack into this group.
			StartComponentPackaging();

			if (componentLink != null)
			{
				LinkComponentPackageToInteraction(menuInteraction, componentLink);
			}
			
			groupBuild.Invoke(this, initialLanguage);

			return BuildComponentPackage();
		}

		public void StartComponentPackaging()
		{
			if (m_ComponentGroup != null)
			{
				// Save the past group, create a new one.
				m_MenuComponentGroupsHistory.Push(m_ComponentGroup);
				// A nested group inherits the enclosing group's go-back function, so going back
				// from it behaves like going back from the parent.
				m_ComponentGroup = new MenuComponentGroup(m_ComponentGroup.GetGoBackFunction());
			}
			else
			{
				m_ComponentGroup = new MenuComponentGroup(m_PageGoBackFunc);
			}
			// Each group uses the page's transition request, whatever group encloses it.
			m_ComponentGroup.AddComponentTransitionRequest(m_DefaultTransitionRequest);

			// The pending component was made before the group existed, so it is replaced by one
			// that goes back through the group.
			Reset();
		}

		public void LinkComponentPackageToInteraction(MenuInteraction interaction, IMenuComponent component)
		{
			// Requires an open group; outside StartComponentPackaging m_ComponentGroup is null and
			// this throws NullReferenceException.
			m_ComponentGroup.SetGroupCyclingInteraction(interaction, component);
		}

		public IMenuComponent BuildComponentPackage()
		{
			MenuComponentGroup group = m_ComponentGroup;
			if (m_MenuComponentGroupsHistory.Count != 0)
			{
				// Restore the last one or null  
				m_ComponentGroup = m_MenuComponentGroupsHistory.Pop();
			}
			else
			{
				m_ComponentGroup = null;
			}
			// Any settings on the pending component are discarded here.
			Reset();

			return group;
		}
		
		public IMenuComponent BuildWrapAroundComponent()
		{
			MenuWrapAroundComponent cyclingComponent = new MenuWrapAroundComponent();
			// Outside a group the marker is only returned and is not stacked anywhere.
			m_ComponentGroup?.StackUp(cyclingComponent);
			return cyclingComponent;
		}
		
		public IMenuComponent BuildGoBackComponent()
		{
			MenuGoBackComponent returnComponent = new MenuGoBackComponent();
			m_ComponentGroup?.StackUp(returnComponent);
			return returnComponent;
		}
	}
}
