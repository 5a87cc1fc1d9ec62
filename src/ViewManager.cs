/*
 * Brings a fixed list of B2N views in line with a version table. CreateViews loads the stored
 * version rows into a shared list and builds one request per view, each with a target version and
 * a state. It passes each request to CreateView. CreateView compares the request with the stored
 * version, drives a ViewSchemaEditor, and writes or removes the version row through
 * ViewVersionRepository. When the B2n feature is off, every request is turned into a drop.
 */
using ConvenientLib.Common.Utils;
using System;
using System.Collections.Generic;

namespace lanviNix
{
    public class ViewManager
    {
        /// <summary>
        /// Snapshot of the version table taken at the start of CreateViews. GetVersion reads it, so
        /// a CreateView call made before that load fails inside its try and is only logged.
        /// </summary>
        private List<ViewVersion> _viewVersions;

        public ViewManager()
        {

        }

        /// <summary>
        /// Matches schema and name without regard to case. It returns null when no row exists, and
        /// CreateView treats that as version 0.
        /// </summary>
        private ViewVersion GetVersion(string schema, string name)
        {
            return _viewVersions.Find(x => x.Schema.ToLower() == schema.ToLower() && x.Name.ToLower() == name.ToLower());
        }

        private void CreateView(CreateViewDto dto, int lastVersion = 0)
        {
            try
            {
                ViewVersion currVersion = GetVersion(dto.Schema, dto.Name);
                int olndBaseVersion = currVersion?.Version ?? 0;

                ViewSchemaEditor editor = new ViewSchemaEditor(dto.Schema, lastVersion);

                // True only when the requested version is newer than the stored one, so an "A"
                // entry does nothing for a view whose row already holds version 15.
                bool canUpdate = olndBaseVersion < dto.Version;
                var curHour = DateTime.Now.Hour;
                // Half-day marker: hours 0 to 11 give "0" and hours 12 to 23 give "1". For
                // example, at 14:00, 14 / 12 = 1.
                string subVersion = (curHour / 12).To<string>();
                ViewVersion newVersion = new ViewVersion()
                {
                    Schema = dto.Schema,
                    Name = dto.Name,
                    Version = dto.Version,
                    State = dto.State,
                    SubVersion = subVersion
                };
                // For "U" and "D" the new version is recorded before the view is handled. "A" views
                // record it only after the build succeeds, so a failed build is retried on the next run.
                if (olndBaseVersion < dto.Version && dto.State != "A")
                {
                    ViewVersionRepository.Save(newVersion);
                }

                switch (dto.State)
                {
                    case "A": // ADD
                        if (canUpdate)
                        {
                            editor.Create(dto.Name);
                            ViewVersionRepository.Save(newVersion);
                        }
                        break;
                    case "U": // UPDATE
                        // Runs whatever the stored version is. The editor decides what to build,
                        // and the row is saved again only when it reports true.
                        if (editor.CreateAndUpdate(dto.Name, newVersion, currVersion)) ViewVersionRepository.Save(newVersion);
                        break;
                    // "D" drops the view on every call, whatever the stored version, and first
                    // removes its version row so that a later "A" makes the view again.
                    case "D": // DELETE
                        ViewVersionRepository.Delete(newVersion);
                        editor.Drop(dto.Name);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so one failing view does not stop the rest of
                // the list.
                LogUtils.Save(ex.ToString());
            }
        }

        public void CreateViews()
        {
            _viewVersions = ViewVersionRepository.GetAll();

            // All entries carry target version 15 and schema B2N. An "A" entry acts only when its
            // stored row is older than that version.
            var dtos = new List<CreateViewDto>();
            dtos.Add(new CreateViewDto { Version = 15, State = "A", Schema = "B2N", Name = "NEUL_DEPT_MST" });
            dtos.Add(new CreateViewDto { Version = 15, State = "A", Schema = "B2N", Name = "NEUL_EMP_MST" });
            dtos.Add(new CreateViewDto { Version = 15, State = "A", Schema = "B2N", Name = "NEUL_WARD_MST" });
            dtos.Add(new CreateViewDto { Version = 15, State = "A", Schema = "B2N", Name = "NEUL_ROOM_MST" });
            dtos.Add(new CreateViewDto { Version = 15, State = "A", Schema = "B2N", Name = "NEUL_BED_MST" });
            dtos.Add(new CreateViewDto { Version = 15, State = "A", Schema = "B2N", Name = "NEUL_ORD_WM_MST" });
            dtos.Add(new CreateViewDto { Version = 15, State = "A", Schema = "B2N", Name = "NEUL_ORD_KM_MST" });
            dtos.Add(new CreateViewDto { Version = 15, State = "A", Schema = "B2N", Name = "NEUL_VITAL_MST" });
            dtos.Add(new CreateViewDto { Version = 15, State = "A", Schema = "B2N", Name = "NEUL_DIS_WM_MST" });
            dtos.Add(new CreateViewDto { Version = 15, State = "A", Schema = "B2N", Name = "NEUL_DIS_KM_MST" });
            dtos.Add(new CreateViewDto { Version = 15, State = "A", Schema = "B2N", Name = "NEUL_USAG_MST" });
            dtos.Add(new CreateViewDto { Version = 15, State = "A", Schema = "B2N", Name = "NEUL_LAB_MST" });

            dtos.Add(new CreateViewDto { Version = 15, State = "A", Schema = "B2N", Name = "NEUL_PTNT_INF" });
            dtos.Add(new CreateViewDto { Version = 15, State = "A", Schema = "B2N", Name = "NEUL_ADM_INF" });
            dtos.Add(new CreateViewDto { Version = 15, State = "A", Schema = "B2N", Name = "NEUL_VITAL_INF" });
            dtos.Add(new CreateViewDto { Version = 15, State = "A", Schema = "B2N", Name = "NEUL_ASMT_INF" });
            dtos.Add(new CreateViewDto { Version = 15, State = "A", Schema = "B2N", Name = "NEUL_IMGTST_INF" });
            dtos.Add(new CreateViewDto { Version = 15, State = "A", Schema = "B2N", Name = "NEUL_MEAL_INF" });
            dtos.Add(new CreateViewDto { Version = 15, State = "A", Schema = "B2N", Name = "NEUL_IO_INF" });
            dtos.Add(new CreateViewDto { Version = 15, State = "A", Schema = "B2N", Name = "NEUL_BLSG_INF" });
            dtos.Add(new CreateViewDto { Version = 15, State = "A", Schema = "B2N", Name = "NEUL_BDSR_INF" });
            dtos.Add(new CreateViewDto { Version = 15, State = "A", Schema = "B2N", Name = "NEUL_FALL_MFS_INF" });
            dtos.Add(new CreateViewDto { Version = 15, State = "A", Schema = "B2N", Name = "NEUL_PAIN_INF" });
            dtos.Add(new CreateViewDto { Version = 15, State = "A", Schema = "B2N", Name = "NEUL_DETH_INF" });
            dtos.Add(new CreateViewDto { Version = 15, State = "A", Schema = "B2N", Name = "NEUL_CARE_INF" });

            dtos.Add(new CreateViewDto { Version = 15, State = "U", Schema = "B2N", Name = "NEUL_DIS_WM_INF" });
            dtos.Add(new CreateViewDto { Version = 15, State = "U", Schema = "B2N", Name = "NEUL_DIS_KM_INF" });
            dtos.Add(new CreateViewDto { Version = 15, State = "U", Schema = "B2N", Name = "NEUL_SYMP_INF" });
            dtos.Add(new CreateViewDto { Version = 15, State = "U", Schema = "B2N", Name = "NEUL_ORD_WM_INF" });
            dtos.Add(new CreateViewDto { Version = 15, State = "U", Schema = "B2N", Name = "NEUL_ORD_KM_INF" });
            dtos.Add(new CreateViewDto { Version = 15, State = "U", Schema = "B2N", Name = "NEUL_LAB_INF" });

            dtos.Add(new CreateViewDto { Version = 15, State = "D", Schema = "B2N", Name = "NEUL_ORD_MST" });
            dtos.Add(new CreateViewDto { Version = 15, State = "D", Schema = "B2N", Name = "NEUL_DIS_MST" });
            dtos.Add(new CreateViewDto { Version = 15, State = "D", Schema = "B2N", Name = "NEUL_ORD_INF" });
            dtos.Add(new CreateViewDto { Version = 15, State = "D", Schema = "B2N", Name = "NEUL_DIS_INF" });

            // Requests run in list order: adds, then updates, then drops. With B2n on, 15 is
            // passed to the editor as lastVersion. With it off, each request's State is
            // overwritten to "D" and lastVersion is 0, so every listed view is dropped and its
            // version row removed.
            if (modCommon.BaseListR.B2n.Use)
            {
                dtos.ForEach(dto =>
                {
                    CreateView(dto, 15);
                });
            }
            else
            {
                dtos.ForEach(dto =>
                {
                    dto.State = "D";
                    CreateView(dto, 0);
                });
            }
        }
    }

    /// <summary>
    /// Request for one view. Version is the target compared with the stored row, and State is "A",
    /// "U" or "D" as handled in CreateView. Any other state only saves a newer version row and
    /// takes no action on the view.
    /// </summary>
    public class CreateViewDto
    {
        public int Version { get; set; }
        public string State { get; set; }
        public string Schema { get; set; }
        public string Name { get; set; }
    }
}
