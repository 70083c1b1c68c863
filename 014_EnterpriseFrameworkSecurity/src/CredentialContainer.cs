/*
 * Bundles the result of a policy-checked login: the built credential plus the policy list returned
 * by the actor service, which starts as an empty list rather than null.
 */
using System;
using System.Collections.Generic;
using Common.DTO;
using EnterpriseFramework.Security.Common.Data;

namespace EnterpriseFramework.Security
{
    [Serializable]
    public class CredentialContainer : DTOContainer
    {
        public CredentialContainer()
        {
            CredentialPolicyList = new List<global::Common.sec.DTO.PolicyDTO>();
        }

        public LoginCredential LoginCredential { get; set; }

        public List<global::Common.sec.DTO.PolicyDTO> CredentialPolicyList { get; set; }
    }
}
