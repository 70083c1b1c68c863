/*
 * Defines a filter with setup that tests rows against filter strings.
 */
using System;
using EnterpriseFramework.Entity.Common.Base;

namespace EnterpriseFramework.Entity.SmartCommon
{
    public interface ISmartDataSourceFilter
    {
        void Initialize();
        bool Validate(BindableDTO be, String filter);
    }
}
