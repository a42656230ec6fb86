/*
 * Holds one band of a render job so a thread can run DoWork, which asks the shared generator to
 * draw Domain at ResX by ResY pixels and keeps the bitmap in Output.
 */
using Generators;
using System.Drawing;

namespace FractalGenerator
{
    class RenderTask
    {
        private IGenerator generator;
        
        public Domain Domain { get; set; }
        public int ResX { get; set; }
        public int ResY { get; set; }
        public Image Output { get; set; }

        protected RenderTask() { }

        public RenderTask(IGenerator generator, Domain d, int rx, int ry)
        {
            this.generator = generator;

            Domain = d;
            ResX = rx;
            ResY = ry;

            // Output, created by Draw method
        }

        public void DoWork()
        {
            // Output stays null until this returns, so readers must wait for it to finish.
            Output = generator.Draw(Domain, ResX, ResY);
        }
    }
}
