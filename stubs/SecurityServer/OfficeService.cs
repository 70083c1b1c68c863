// Stand-in for the server's implementation of Common.sec.IRepositoryOfficeService (not in this
// code): offices and the users of each office, linked both ways.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Common.sec;
using Common.sec.DTO;
using WcfUtils;

namespace SecurityServer
{
    class OfficeService : StandInService, IRepositoryOfficeService
    {
        public void Create(OfficeDTO officeDTO, ServiceContext context) => Do(() =>
        {
            if (S.Offices.Any(o => o.OfficeID == officeDTO.OfficeID))
                throw new FaultException("The office " + officeDTO.OfficeID + " already exists");
            S.Offices.Add(officeDTO);
        });

        public void Delete(OfficeContainer container, ServiceContext context) => Do(() =>
        {
            foreach (var office in container.OfficeDTOLst)
            {
                S.Offices.RemoveAll(o => o.OfficeID == office.OfficeID);
                S.OfficeUsers.RemoveAll(o => o.Item1 == office.OfficeID);
            }
        });

        public void Update(OfficeDTO officeDTO, ServiceContext context) => Do(() =>
        {
            var index = S.Offices.FindIndex(o => o.OfficeID == officeDTO.OfficeID);
            if (index < 0) throw new FaultException("No office " + officeDTO.OfficeID);
            S.Offices[index] = officeDTO;
        });

        public OfficeDTO Read(OfficeDTO officeDTO, ServiceContext context) => Do(() =>
        {
            var found = S.Offices.FirstOrDefault(o => o.OfficeID == officeDTO.OfficeID);
            if (found == null) throw new FaultException("No office " + officeDTO.OfficeID);
            return found;
        });

        public OfficeContainer GetOfficeList(string condition, ServiceContext context) =>
            Do(() => new OfficeContainer { OfficeDTOLst = Store.Filter(S.Offices, condition).ToList() });

        public OfficeContainer GetOfficeListByUser(string condition, UserDTO userDTO, ServiceContext context) => Do(() =>
        {
            var user = S.IdOf(userDTO);
            var offices = S.OfficeUsers.Where(o => o.Item2 == user).Select(o => o.Item1).ToList();
            return new OfficeContainer { OfficeDTOLst = Store.Filter(S.Offices.Where(o => offices.Contains(o.OfficeID)), condition).ToList() };
        });

        public UserContainer GetUserListByOffice(OfficeDTO officeDTO, ServiceContext context) => Do(() =>
        {
            var users = S.OfficeUsers.Where(o => o.Item1 == officeDTO.OfficeID).Select(o => o.Item2).ToList();
            return new UserContainer { UserDTOLst = S.ActorsOf<UserDTO>().Where(u => users.Contains(u.ID)).ToList() };
        });

        public void ManageOfficeWithUsers(bool IsAssign, OfficeDTO officeDTO, ActorContainer container, ServiceContext context) =>
            Do(() => Manage(IsAssign, new[] { officeDTO }, container.ActorDTOLst));

        public void ManageUserWithOffices(bool IsAssign, UserDTO userDTO, OfficeContainer container, ServiceContext context) =>
            Do(() => Manage(IsAssign, container.OfficeDTOLst, new ActorDTO[] { userDTO }));

        static void Manage(bool assign, IEnumerable<OfficeDTO> offices, IEnumerable<ActorDTO> users)
        {
            foreach (var office in offices)
            {
                if (!S.Offices.Any(o => o.OfficeID == office.OfficeID)) throw new FaultException("No office " + office.OfficeID);
                foreach (var userDTO in users)
                {
                    var user = S.IdOf(userDTO);
                    if (user == Guid.Empty) throw new FaultException("No user " + userDTO.QualifiedName);
                    var link = Tuple.Create(office.OfficeID, user);
                    S.OfficeUsers.Remove(link);
                    if (assign) S.OfficeUsers.Add(link);
                }
            }
        }
    }
}
