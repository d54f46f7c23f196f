// Stand-in for Farseer Physics 2.x: FarseerGames.FarseerPhysics.Controllers.FluidDragController (buoyancy, drag and entry event for geoms in a fluid).
using System.Collections.Generic;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Interfaces;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerPhysics.Controllers
{
    /// <summary>
    /// For each registered geom, the part below the fluid surface (area A, centroid c) gets a buoyancy force
    /// density * A * -gravity at c, and linear and rotational drag of coefficient (drag * density * A), applied implicitly.
    /// </summary>
    public class FluidDragController : Controller
    {
        public delegate void OnEntryHandler(Geom geom);
        public delegate void EntryEventHandler(Geom geom, Vertices verts);

        private readonly List<Geom> geoms = new List<Geom>();
        private readonly List<Geom> entered = new List<Geom>();
        private IFluidContainer fluidContainer;
        private float density;
        private float linearDragCoefficient;
        private float rotationalDragCoefficient;
        private Vector2 gravity;

        /// <summary>Raised once when a registered geom first enters the fluid (until Reset).</summary>
        public event OnEntryHandler OnEntry;
        /// <summary>As OnEntry, with the submerged part of the geom.</summary>
        public event EntryEventHandler Entry;

        public void Initialize(IFluidContainer fluidContainer, float density, float linearDragCoefficient, float rotationalDragCoefficient, Vector2 gravity)
        {
            this.fluidContainer = fluidContainer;
            this.density = density;
            this.linearDragCoefficient = linearDragCoefficient;
            this.rotationalDragCoefficient = rotationalDragCoefficient;
            this.gravity = gravity;
        }

        public void AddGeom(Geom geom)
        {
            if (!geoms.Contains(geom)) geoms.Add(geom);
        }

        /// <summary>Re-arms the entry event for every geom.</summary>
        public void Reset()
        {
            entered.Clear();
        }

        internal override void Update(float dt)
        {
            if (fluidContainer == null || dt <= 0) return;
            foreach (Geom geom in geoms)
            {
                Body body = geom.Body;
                if (!body.IsMoving) continue;
                geom.UpdateWorldHull();
                Vertices submerged = GetSubmergedPart(geom);
                float area = submerged.Count >= 3 ? submerged.GetArea() : 0;
                if (area <= 0) continue;
                Vector2 centroid = submerged.GetCentroid();
                if (!fluidContainer.IsInside(centroid)) continue;

                Vector2 buoyancy = gravity * (-density * area);
                body.ApplyForce(buoyancy);
                body.ApplyTorque(Vector2.Cross(centroid - body.position, buoyancy));
                float linear = linearDragCoefficient * density * area * body.invMass * dt;
                body.ApplyForce(body.linearVelocity * (-linear / (1 + linear) / (body.invMass * dt)));
                if (body.invI > 0)
                {
                    float rotational = rotationalDragCoefficient * density * area * body.invI * dt;
                    body.ApplyTorque(body.angularVelocity * (-rotational / (1 + rotational) / (body.invI * dt)));
                }

                if (!entered.Contains(geom))
                {
                    entered.Add(geom);
                    if (OnEntry != null) OnEntry(geom);
                    if (Entry != null) Entry(geom, submerged);
                }
            }
        }

        /// <summary>The geom's hull clipped to below the surface line across its bounds.</summary>
        private Vertices GetSubmergedPart(Geom geom)
        {
            float x0 = geom.aabb.Min.X;
            float x1 = geom.aabb.Max.X;
            float y0 = fluidContainer.GetSurfaceHeight(x0);
            float y1 = fluidContainer.GetSurfaceHeight(x1);
            float slope = x1 > x0 ? (y1 - y0) / (x1 - x0) : 0;
            Vector2[] hull = geom.worldHull;
            Vertices result = new Vertices();
            for (int i = 0; i < hull.Length; i++)
            {
                Vector2 a = hull[i];
                Vector2 b = hull[(i + 1) % hull.Length];
                float da = a.Y - (y0 + slope * (a.X - x0));
                float db = b.Y - (y0 + slope * (b.X - x0));
                if (da >= 0) result.Add(a);
                if ((da >= 0) != (db >= 0)) result.Add(a + (b - a) * (da / (da - db)));
            }
            return result;
        }
    }
}
